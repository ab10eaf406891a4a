// Lets the tests call the game's internal entry points (AGAPI's, UserWork's reply handlers) as the game's own code does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
