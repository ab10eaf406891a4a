// Lets the tests call AGAPI's internal entry points as the game's own screens do.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
