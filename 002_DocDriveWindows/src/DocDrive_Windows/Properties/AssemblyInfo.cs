using System.Runtime.CompilerServices;

// The tests (tests/Tests.csproj) drive the program's internal classes (Program, APIManager, AccountAPI).
[assembly: InternalsVisibleTo("DocDrive.Tests")]
