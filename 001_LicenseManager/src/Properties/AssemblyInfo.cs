using System.Runtime.CompilerServices;

// The license rules are internal; the tests check them directly.
[assembly: InternalsVisibleTo("Tests")]
