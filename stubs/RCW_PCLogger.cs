// Stand-in for the PCLogger COM wrapper (RCW_PCLogger): its log levels, under every name the server's
// files use for them.
namespace RCW_PCLogger
{
	public enum LogLevel
	{
		LOG_ERROR = 1, lgERROR = LOG_ERROR, Error = LOG_ERROR, ERROR = LOG_ERROR,
		LOG_INFO = 2, lgINFO = LOG_INFO, Info = LOG_INFO, INFO = LOG_INFO, CONST_Info = LOG_INFO,
		LOG_DEBUG = 3, LOG_DEBUGINFO = LOG_DEBUG,
		LOG_EXTENDED_DEBUGINFO = 4
	}
}
