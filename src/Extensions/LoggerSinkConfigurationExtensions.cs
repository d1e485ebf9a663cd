/*
 * Lets the host-log sink be added with WriteTo.IikoSink in a Serilog configuration chain, passing
 * the optional format provider to the sink.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}
