// The units the server runs the class constructors of and takes nothing else from.
namespace AssemblyInfoConstants.Units { public sealed class AssemblyInfoConstants { } }
namespace data.Units { public sealed class data { } }
namespace ErrorsDataConstants.Units { public sealed class ErrorsDataConstants { } }
namespace GeneralClasses.Units { public sealed class GeneralClasses { } }
namespace RG_Constants.Units { public sealed class RG_Constants { } }
namespace SaveWorkspaceLogic.Units { public sealed class SaveWorkspaceLogic { } }
namespace SLAConstants.Units { public sealed class SLAConstants { } }
namespace UserNotes.Units { public sealed class UserNotes { } }
