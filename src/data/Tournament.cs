/*
 * Holds the whole state of one tournament in a single mutable object: entry settings, a roster of
 * entered players and a separate pool of available players, random table seating, an ordered blind
 * schedule of rounds and breaks, the position reached in that schedule, prize payouts and knockout
 * ranks. The add, insert, delete and clear calls for blind entries share level counters and keep
 * per-type level numbers in step. StartGame must succeed before GetNextStartTime, which
 * dereferences the current entry. Seating, KnockOut and UndoKnockOut all read or change each
 * player's In flag, table, seat or Rank.
 */
using System;
using System.Collections.Generic;

namespace PTD.data {
    public class Tournament {

        #region Fields and Properties

        private string m_Name;
        public string Name {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_Description;
        public string Description {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private float m_BuyIn = 2.00f;
        public float BuyIn {
            get { return m_BuyIn; }
            set { m_BuyIn = value; }
        }

        private int m_StartingChips = 40;
        public int StartingChips {
            get { return m_StartingChips; }
            set { m_StartingChips = value; }
        }

        private bool m_AllowRebuy;
        public bool AllowRebuy {
            get { return m_AllowRebuy; }
            set { m_AllowRebuy = value; }
        }


        private float m_RebuyFee;
        public float RebuyFee {
            get { return m_RebuyFee; }
            set { m_RebuyFee = value; }
        }

        private int m_RebuyChips;
        public int RebuyChips {
            get { return m_RebuyChips; }
            set { m_RebuyChips = value; }
        }

        private DateTime m_StartTime;
        public DateTime StartTime {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        private DateTime m_FinishTime;
        public DateTime FinishTime {
            get { return m_FinishTime; }
            set { m_FinishTime = value; }
        }

        private string m_Notes;
        public string Notes {
            get { return m_Notes; }
            set { m_Notes = value; }
        }



        private List<Player> m_Players;
        public List<Player> Players {
            get { return m_Players; }
            set { m_Players = value; }
        }

        /// <summary>
        /// There is no setter, and the constructor creates the list, so it is never null; callers
        /// still get the live list and can change its contents.
        /// </summary>
        private List<Player> m_AvailablePlayers;
        public List<Player> AvailablePlayers {
            get { return m_AvailablePlayers; }

        }

        public void ClearAllAvailablePlayers() {
            m_AvailablePlayers.Clear();
        }

        /// <summary>
        /// Duplicates are found with List.IndexOf, which uses Player.Equals, unlike
        /// AddAvailablePlayer, which matches by UserName. A player repeated inside thePlayers is
        /// added once, because the first copy is already in the pool when the second is checked.
        /// </summary>
        public void AddAvailablePlayers(List<Player> thePlayers) {
            for (int i = 0; i < thePlayers.Count; i++) {
                Player player = thePlayers[i];
                if (m_AvailablePlayers.IndexOf(player) == -1) {
                    m_AvailablePlayers.Add(thePlayers[i]);
                }
            }
        }

        /// <summary>
        /// Returns 0 when the player was added, and -1 when a pool entry with the same UserName
        /// already exists, leaving the pool unchanged.
        /// </summary>
        public int AddAvailablePlayer(Player thePlayer) {
            Player player = m_AvailablePlayers.Find(delegate(Player o) {
                return o.UserName == thePlayer.UserName;
            }
                                                                    );
            if (player == null) {
                m_AvailablePlayers.Add(thePlayer);
                return 0;
            }
            return -1;
        }

        public bool RemoveAvailablePlayer(Player thePlayer) {
            return m_AvailablePlayers.Remove(thePlayer);
        }

        public void AddPlayer(Player thePlayer) {
            m_Players.Add(thePlayer);
        }

        public void RemovePlayer(Player thePlayer) {
            m_Players.Remove(thePlayer);
        }

        /// <summary>
        /// Fills full tables of thePlayersPerTable in order, then puts the leftover active players
        /// at one more table. Tables are numbered from 0 and seats from 1. Example: 23 active
        /// players at 8 per table give tables 0 and 1 with seats 1 to 8, and table 2 with seats 1
        /// to 7. Returns 1 on success, or -1 with theMessage set.
        /// </summary>
        public int RandomSeating(int thePlayersPerTable, ref string theMessage) {
            ClearAllTables();

            int playercount = this.Players.Count;
            // Only players with In set are counted, so full tables plus the remainder account for
            // each active player exactly once, and each lookup below finds one still unseated.
            int tables = this.ActivePlayersCount / thePlayersPerTable;
            int remainder = this.ActivePlayersCount % thePlayersPerTable;

            // Ten full tables with no remainder is allowed. Leftovers beyond ten full tables, or
            // eleven full tables, would need an eleventh table and are refused. Seats have already
            // been cleared by then.
            if (tables >= 10 && remainder > 0 || tables >= 11) {
                theMessage = "You exceeded 10 tables.  Remove players or assign more players to a table.";
                return -1;
            }

            Random r = new Random();
            int seatcount;

            //assign players indep of table
            for (int i = 0; i < tables; i++) {

                //cycle on seat
                seatcount = 1;
                for (int j = 0; j < thePlayersPerTable; j++) {
                    // The random start ranges over the whole roster, knocked-out players included;
                    // GetNextUnSeatedPlayer walks forward from it to an eligible player.
                    int num = r.Next(playercount);
                    Player po = GetNextUnSeatedPlayer(num);
                    po.CurrentTable = i;
                    po.CurrentSeat = seatcount;
                    seatcount++;
                }
            }

            //determine remainder players and add them to the last table
            seatcount = 1;
            for (int i = 0; i < remainder; i++) {
                int num = r.Next(playercount);
                Player po = GetNextUnSeatedPlayer(num);
                // Leftover players go to table index tables, one past the last full table, and
                // their seat numbers restart at 1.
                po.CurrentTable = tables;
                po.CurrentSeat = seatcount;
                seatcount++;
            }

            return 1;
        }

        /// <summary>
        /// Scans forward from thePos for a player who is In and has both table and seat at -1,
        /// wrapping to index 0 at the end of the roster. Example: with five players, thePos 3 and
        /// players 3 and 4 taken, it checks 3, 4, then 0. It returns null on its fourth arrival at
        /// the end, or at once if thePos is past the roster.
        /// </summary>
        public Player GetNextUnSeatedPlayer(int thePos) {
            int scount = 0;

            for (int i = thePos; i < this.m_Players.Count; i++) {
                Player player = this.m_Players[i];

                if ((player.CurrentTable == -1) &&
                    (player.CurrentSeat == -1) &&
                    player.In) {
                    return player;
                }
                else {
                    if (i == m_Players.Count - 1) {
                        // Setting i to -1 lets the loop increment land on index 0.
                        i = -1;
                        scount++;
                        //if several passes through the players find no 
                        //open player, then return null.
                        if (scount > 3) {
                            return null;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first player at that table and seat, or null. In is not checked, and
        /// KnockOut leaves seats in place, so a knocked-out player can be returned until the seats
        /// are cleared.
        /// </summary>
        public Player GetSeatedPlayer(int theTable, int theSeat) {
            foreach (Player player in this.m_Players) {
                if (player.CurrentTable == theTable &&
                    player.CurrentSeat == theSeat) {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Every player, active or not, goes back to -1 for table and seat, which is the unseated
        /// marker GetNextUnSeatedPlayer looks for.
        /// </summary>
        public void ClearAllTables() {
            foreach (Player player in this.m_Players) {
                player.CurrentTable = -1;
                player.CurrentSeat = -1;
            }
        }

        private List<BlindSchedule> m_BlindSchedules;
        public List<BlindSchedule> BlindSchedules {
            get { return m_BlindSchedules; }
            set { m_BlindSchedules = value; }
        }

        /// <summary>
        /// Rounds and breaks are numbered in separate sequences from the running counters, so
        /// round, round, break, round gets levels 1, 2, 1, 3. Breaks have their blinds forced to 0.
        /// Only rounds update LastSmallBlind and LastBigBlind, while any entry updates
        /// LastDuration.
        /// </summary>
        public void AddBlindSchedule(BlindSchedule theBlind) {
            if (theBlind.Type == BlindType.Round) {
                theBlind.Level = m_RoundCount++;
                m_LastSmallBlind = theBlind.SmallBlind;
                m_LastBigBlind = theBlind.BigBlind;
            }
            else {
                theBlind.Level = m_BreakCount++;
                theBlind.SmallBlind = 0;
                theBlind.BigBlind = 0;
            }
            m_LastDuration = theBlind.Duration;
            m_BlindSchedules.Add(theBlind);
        }

        /// <summary>
        /// Renumbers every entry by position, counting rounds and breaks separately from 1. Each
        /// counter is left one past its last number, so the next AddBlindSchedule continues the
        /// sequence. On an empty schedule both counters return to 1.
        /// </summary>
        private void UpdateBlindLevels()
        {
            int rcount = 1;
            int bcount = 1;
            for (int i = 0; i < m_BlindSchedules.Count; i++)
            {
                BlindSchedule blind = m_BlindSchedules[i];
                if (blind.Type == BlindType.Round)
                {
                    blind.Level = rcount++;
                }
                else
                {
                    blind.Level = bcount++;
                }
            }            
                m_RoundCount = rcount;
                m_BreakCount = bcount;

        }

        /// <summary>
        /// The level set here is provisional, because UpdateBlindLevels renumbers the whole list,
        /// so the final level depends only on theIndex. The Last values come from this entry even
        /// when it is not placed at the end.
        /// </summary>
        public void InsertBlindSchedule(int theIndex, BlindSchedule theBlind) {
            if (theBlind.Type == BlindType.Round) {
                m_RoundCount++;
                theBlind.Level = m_RoundCount;
                m_LastSmallBlind = theBlind.SmallBlind;
                m_LastBigBlind = theBlind.BigBlind;
            }
            else {
                m_BreakCount++;              
                theBlind.Level = m_BreakCount;
                theBlind.SmallBlind = 0;
                theBlind.BigBlind = 0;
            }
            m_LastDuration = theBlind.Duration;
            m_BlindSchedules.Insert(theIndex, theBlind);
            UpdateBlindLevels(); 
        }

        public void DeleteBlindSchedule(BlindSchedule theBlind) {
            m_BlindSchedules.Remove(theBlind);            
            UpdateBlindLevels(); 
        }

        /// <summary>
        /// Both level counters return to 1, while LastSmallBlind, LastBigBlind and LastDuration
        /// keep their previous values.
        /// </summary>
        public void ClearBlindSchedules() {
            m_BlindSchedules.Clear();
            UpdateBlindLevels();
        }

        /// <summary>
        /// Replaces the whole schedule. The small blind grows linearly, for example start 5 and
        /// increase 5 gives 5, 10, 15 and so on, and the big blind keeps the start ratio, rounded
        /// down, so 5/10 gives 10/20, 15/30 and 10/25 gives 15/37. Levels run from 1 to theLevel.
        /// </summary>
        public void AutoGenerateBlindSchedule(int theStartSmall, int theStartBig,
                                                int theLevel, int theIncrease, int theMinutes,
                                                 int theAnte) {
            ClearBlindSchedules();
            for (int i = 0; i < theLevel; i++) {
                BlindSchedule blind = new BlindSchedule();
                blind.SmallBlind = theStartSmall + (i * theIncrease);
                // The product is formed as a long, so a large small blind times theStartBig cannot
                // overflow int before the division.
                blind.BigBlind = (int)((long)blind.SmallBlind * theStartBig / theStartSmall);
                // AddBlindSchedule replaces this with its own counter, which the clear above has
                // just reset to 1. Every level gets the same theMinutes and theAnte.
                blind.Level = i + 1;
                blind.Duration = theMinutes;
                blind.Ante = theAnte;
                AddBlindSchedule(blind);
            }
        }


        public int ActivePlayersCount {
            get {
                int count = 0;
                for (int i = 0; i < m_Players.Count; i++) {
                    Player player = m_Players[i];
                    if (player.In) {
                        count++;
                    }
                }
                return count;
            }
        }

        private int m_SmallBlind = 5;
        public int SmallBlind {
            get { return m_SmallBlind; }
            set { m_SmallBlind = value; }
        }

        private int m_BigBlind = 10;
        public int BigBlind {
            get { return m_BigBlind; }
            set { m_BigBlind = value; }
        }

        private int m_RoundDuration;
        public int RoundDuration {
            get { return m_RoundDuration; }
            set { m_RoundDuration = value; }
        }

        private int m_IncreaseBlindsBy = 5;
        public int IncreaseBlindsBy {
            get { return m_IncreaseBlindsBy; }
            set { m_IncreaseBlindsBy = value; }
        }

        private int m_CurrentSmallBlind;
        private int m_CurrentBigBlind;
        private BlindSchedule m_CurrentBlindSchedule;
        /// <summary>
        /// 1-based position in m_BlindSchedules, counting rounds and breaks alike; it is not a
        /// level number.
        /// </summary>
        private int m_CurrentRound = 1;
        public int CurrentSmallBlind {
            get { return m_CurrentSmallBlind; }
            set { m_CurrentSmallBlind = value; }
        }

        public int CurrentBigBlind {
            get { return m_CurrentBigBlind; }
            set { m_CurrentBigBlind = value; }
        }

        public int CurrentRound {
            get { return m_CurrentRound; }
            set { m_CurrentRound = value; }
        }

        /// <summary>
        /// Reads R1 until StartGame picks an entry. After that it uses the entry's per-type level,
        /// so the third entry of round, round, break reads B1.
        /// </summary>
        public string CurrentRoundAsString {
            get {
                if (m_CurrentBlindSchedule == null) {
                    return "R1";
                }
                else if (m_CurrentBlindSchedule.Type == BlindType.Round) {
                    return "R" + m_CurrentBlindSchedule.Level;
                }
                else {
                    return "B" + m_CurrentBlindSchedule.Level;
                }
            }
        }

        public string CurrentRoundAsLongString {
            get {
                if (m_CurrentBlindSchedule == null) {
                    return "Round 1";
                }
                else if (m_CurrentBlindSchedule.Type == BlindType.Round) {
                    return "Round " + m_CurrentBlindSchedule.Level;
                }
                else {
                    return "Break " + m_CurrentBlindSchedule.Level;
                }
            }
        }

        public BlindSchedule CurrentBlindSchedule {
            get { return m_CurrentBlindSchedule; }
        }


        /// <summary>
        /// The scan starts at the entry after the current one and stops at the first Round entry
        /// from that point onward; it returns the current entry if there is none.
        /// </summary>
        public BlindSchedule FindNextBlindSchedule {
            get {
                int i = m_CurrentRound + 1;
                // Before StartGame the current entry is null, so when no later round exists this
                // returns null.
                BlindSchedule blind = m_CurrentBlindSchedule;
                for (; i <= m_BlindSchedules.Count; i++) {
                    if (m_BlindSchedules[i - 1].Type == BlindType.Round) {
                        blind = m_BlindSchedules[i - 1];
                        break;
                    }
                }

                return blind;
            }
        }

        /// <summary>
        /// Starts from the current entry's duration and adds the duration of each entry skipped
        /// before the first later entry of theType, then offsets the current StartTime by that
        /// total. Example: the current entry lasts 15, then comes a 10-minute break, then a round.
        /// The next Round starts 25 minutes after the current start, and the next Break 15 minutes
        /// after. Returns new DateTime(0) if no later entry has theType.
        /// </summary>
        public DateTime GetNextStartTime(BlindType theType) {
            int i = m_CurrentRound + 1;
            int min = m_CurrentBlindSchedule.Duration;
            bool found = false;
            for (; i <= m_BlindSchedules.Count; i++) {
                BlindSchedule blind = m_BlindSchedules[i - 1];
                if (blind.Type == theType) {
                    found = true;
                    break;
                }
                else {
                    min += blind.Duration;
                }
            }
            if (found) {
                return m_CurrentBlindSchedule.StartTime.AddMinutes(min);
            }

            return new DateTime(0);
        }

        /// <summary>
        /// On an empty schedule it returns false, and the round and StartTime are still reset while
        /// the current entry and blinds keep their old values.
        /// </summary>
        public bool StartGame() {
            this.m_CurrentRound = 1;
            this.m_StartTime = DateTime.Now;
            if (m_BlindSchedules.Count >= m_CurrentRound) {
                m_CurrentBlindSchedule = m_BlindSchedules[m_CurrentRound - 1];
                m_CurrentBlindSchedule.StartTime = m_StartTime;
                m_CurrentSmallBlind = m_CurrentBlindSchedule.SmallBlind;
                m_CurrentBigBlind = m_CurrentBlindSchedule.BigBlind;

                return true;
            }

            return false;
        }

        /// <summary>
        /// The counter advances even past the end of the schedule. The last entry then stays
        /// current, and FindNextBlindSchedule keeps returning it.
        /// </summary>
        public void NextRound() {
            m_CurrentRound++;
            if (m_BlindSchedules.Count >= m_CurrentRound) {
                m_CurrentBlindSchedule = m_BlindSchedules[m_CurrentRound - 1];
                m_CurrentBlindSchedule.StartTime = DateTime.Now;
                m_CurrentSmallBlind = m_CurrentBlindSchedule.SmallBlind;
                m_CurrentBigBlind = m_CurrentBlindSchedule.BigBlind;
            }
        }

        /// <summary>
        /// Counts the full roster, knocked-out players included, times BuyIn; rebuy fees are not
        /// added.
        /// </summary>
        public float TotalPrize {
            get {
                return this.m_Players.Count * this.m_BuyIn;
            }
        }

        /// <summary>
        /// The constructor sets slots 0 to 2 to 60, 30 and 10, and the other seven stay 0. Payout1
        /// to Payout10 use slots 0 to 9 of whatever array Payouts holds.
        /// </summary>
        private int[] m_Payouts = new int[10];
        public int[] Payouts {
            get { return m_Payouts; }
            set { m_Payouts = value; }
        }

        public int Payout1 {
            get { return this.m_Payouts[0]; }
            set { m_Payouts[0] = value; }
        }

        public int Payout2 {
            get { return this.m_Payouts[1]; }
            set { m_Payouts[1] = value; }
        }

        public int Payout3 {
            get { return this.m_Payouts[2]; }
            set { m_Payouts[2] = value; }
        }

        public int Payout4 {
            get { return this.m_Payouts[3]; }
            set { m_Payouts[3] = value; }
        }

        public int Payout5 {
            get { return this.m_Payouts[4]; }
            set { m_Payouts[4] = value; }
        }

        public int Payout6 {
            get { return this.m_Payouts[5]; }
            set { m_Payouts[5] = value; }
        }

        public int Payout7 {
            get { return this.m_Payouts[6]; }
            set { m_Payouts[6] = value; }
        }

        public int Payout8 {
            get { return this.m_Payouts[7]; }
            set { m_Payouts[7] = value; }
        }

        public int Payout9 {
            get { return this.m_Payouts[8]; }
            set { m_Payouts[8] = value; }
        }

        public int Payout10 {
            get { return this.m_Payouts[9]; }
            set { m_Payouts[9] = value; }
        }




        private int m_RoundCount = 1;
        private int m_BreakCount = 1;
        /// <summary>
        /// These hold the values of the most recently added or inserted entry, which need not be
        /// the last entry in the list; the blinds come from rounds only. Deletes and clears leave
        /// them unchanged.
        /// </summary>
        private int m_LastSmallBlind = 5;
        private int m_LastBigBlind = 10;
        private int m_LastDuration = 10;
        public int LastSmallBlind {
            get { return m_LastSmallBlind; }
        }

        public int LastBigBlind {
            get { return m_LastBigBlind; }
        }

        public int LastDuration {
            get { return m_LastDuration; }
        }

        private bool m_PauseAfterRound;
        public bool PauseAfterRound {
            get { return m_PauseAfterRound; }
            set { m_PauseAfterRound = value; }
        }

        #endregion Fields and Properties

        public Tournament() {
            m_Players = new List<Player>();
            m_AvailablePlayers = new List<Player>();
            m_BlindSchedules = new List<BlindSchedule>();
            //init payouts
            m_Payouts[0] = 60;
            m_Payouts[1] = 30;
            m_Payouts[2] = 10;
            m_PauseAfterRound = false;
        }

        /// <summary>
        /// Rank is the number of active players before this one goes out, so a player knocked out
        /// with six still in gets rank 6. If only one player remains, every player at rank 0 is set
        /// to rank 1. A player who is already out is ignored, and the roster is then re-sorted with
        /// ComparePlayers.
        /// </summary>
        public void KnockOut(Player thePlayer) {
            if (!thePlayer.In) {
                return;
            }

            thePlayer.Rank = ActivePlayersCount;
            thePlayer.In = false;
            if (ActivePlayersCount == 1) {
                foreach (Player p in m_Players) {
                    if (p.Rank == 0) {
                        p.Rank = 1;
                    }
                }
            }
            m_Players.Sort(new ComparePlayers());
        }

        public void UndoKnockOut(Player thePlayer) {
            if (thePlayer.In) {
                return;
            }

            // With one player left, KnockOut has given rank 1 to the winner, so rank 1 goes back
            // to 0 before a second player returns. The ranks of other knocked-out players are not
            // renumbered.
            if (ActivePlayersCount == 1) {
                foreach (Player p in m_Players) {
                    if (p.Rank == 1) {
                        p.Rank = 0;
                    }
                }
            }

            thePlayer.Rank = 0;
            thePlayer.In = true;
            m_Players.Sort(new ComparePlayers());
        }

        public void Save() {
        }


        public void Load() {
        }


    } // end class Tournament
}
