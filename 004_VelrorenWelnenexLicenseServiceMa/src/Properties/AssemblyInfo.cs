using System.Runtime.CompilerServices;

// The request and no-license forms are internal; the tests open them directly.
[assembly: InternalsVisibleTo("Tests")]
