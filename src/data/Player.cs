/*
 * A plain holder for one player's identity, contact details and tournament state, with no logic of
 * its own. The tournament code and the tests read and write its seating, In and Rank fields as the
 * game goes on, and ComparePlayers orders players by Rank and then UserName.
 */
namespace PTD.data {
    /// <summary>
    /// One player of the database and of a tournament. A new player is in, unranked and unseated
    /// (-1 in table and seat).
    /// </summary>
    public class Player {
        /// <summary>
        /// UserName is the tie-break when ranks are equal. The player database tests expect a
        /// second player with the same UserName to be refused with an ArgumentException.
        /// </summary>
        private string m_UserName;
        public string UserName {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Firstname;
        public string Firstname {
            get { return m_Firstname; }
            set { m_Firstname = value; }
        }

        private string m_Lastname;
        public string Lastname {
            get { return m_Lastname; }
            set { m_Lastname = value; }
        }

        private string m_Address;
        public string Address {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_City;
        public string City {
            get { return m_City; }
            set { m_City = value; }
        }

        private string m_State;
        public string State {
            get { return m_State; }
            set { m_State = value; }
        }

        private string m_Zipcode;
        public string Zipcode {
            get { return m_Zipcode; }
            set { m_Zipcode = value; }
        }

        private string m_HomePhone;
        public string HomePhone {
            get { return m_HomePhone; }
            set { m_HomePhone = value; }
        }

        private string m_MobilePhone;
        public string MobilePhone {
            get { return m_MobilePhone; }
            set { m_MobilePhone = value; }
        }

        /// <summary>
        /// The tests loop tables from 0, so -1 can't be a real table. After a knockout and a random
        /// seating, a player who is out still reads -1 here.
        /// </summary>
        private int m_CurrentTable = -1;
        public int CurrentTable {
            get { return m_CurrentTable; }
            set { m_CurrentTable = value; }
        }

        /// <summary>
        /// The tests count seats from 1 to the seats per table.
        /// </summary>
        private int m_CurrentSeat = -1;
        public int CurrentSeat {
            get { return m_CurrentSeat; }
            set { m_CurrentSeat = value; }
        }

        /// <summary>
        /// UndoKnockOut is expected to set this back to true along with resetting Rank to 0.
        /// </summary>
        private bool m_In = true;
        public bool In {
            get { return m_In; }
            set { m_In = value; }
        }

        /// <summary>
        /// 0 while the player is still in; the finishing place once out, 1 for the winner.
        /// </summary>
        private int m_Rank;
        /// <summary>
        /// ComparePlayers sorts ascending, so players still in (0) come before every finisher.
        /// </summary>
        public int Rank {
            get { return m_Rank; }
            set { m_Rank = value; }
        }
    }
}
