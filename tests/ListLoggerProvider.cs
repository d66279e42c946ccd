using Microsoft.Extensions.Logging;

namespace Categorization.Tests;

/// <summary>
/// Keeps every log line as "Level: message", so that tests can see what was logged.
/// </summary>
public sealed class ListLoggerProvider : ILoggerProvider, ILogger
{
    public List<string> Lines { get; } = new();

    public ILogger CreateLogger(string categoryName) => this;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
    {
        Lines.Add($"{logLevel}: {formatter(state, exception)}");
    }

    public bool IsEnabled(LogLevel logLevel) => true;

    public IDisposable BeginScope<TState>(TState state) => null;

    public void Dispose()
    {
    }
}
