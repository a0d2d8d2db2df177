using System.Runtime.CompilerServices;

// The templates save and load through protected internal members; the tests call them directly.
[assembly: InternalsVisibleTo("Valrinor.Tests")]
