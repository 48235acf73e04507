// Stand-in for the VO GUI classes: lets the bBrowser grid (010) print its own rows on the console screen (__ScreenValue, __ScreenRows).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("bBrowser")]
