using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ConsoleFramework.Tests")]
