using System.Collections.Generic;

namespace PTD.data {
    /// <summary>
    /// Orders a tournament's players: those still in (rank 0) first, then the finishers by rank,
    /// the winner (1) leading; equal ranks by username.
    /// </summary>
    public class ComparePlayers : IComparer<Player> {
        public int Compare(Player theFirst, Player theSecond) {
            int result = theFirst.Rank.CompareTo(theSecond.Rank);
            if (result == 0) {
                result = string.Compare(theFirst.UserName, theSecond.UserName);
            }
            return result;
        }
    }
}
