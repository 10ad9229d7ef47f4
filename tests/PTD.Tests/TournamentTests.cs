/*
 * These tests drive Tournament only through its public members: the available and entered player
 * lists, blind schedule numbering, the blind wizard, random seating, the clock, knockouts, payouts
 * and saving through XMLTournament. The helpers build players that have only a username,
 * tournaments with players named p0 upward, and schedule entries that all last 20 minutes. Levels
 * turns a schedule into a short string so that numbering can be checked in a single assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PTD.data;
using Xunit;

namespace PTD.Tests {
    public class TournamentTests {
        /// <summary>
        /// Every other field keeps the Player defaults: in, rank 0, table and seat -1.
        /// </summary>
        private static Player NewPlayer(string theUserName) {
            Player player = new Player();
            player.UserName = theUserName;
            return player;
        }

        /// <summary>
        /// For example, 3 gives players p0, p1 and p2, added in that order.
        /// </summary>
        private static Tournament WithPlayers(int theCount) {
            Tournament tournament = new Tournament();
            for (int i = 0; i < theCount; i++) {
                tournament.AddPlayer(NewPlayer("p" + i));
            }
            return tournament;
        }

        /// <summary>
        /// Level is left at 0 so the tournament assigns it. The fixed 20-minute Duration is what
        /// the LastDuration and clock timing assertions depend on.
        /// </summary>
        private static BlindSchedule Entry(BlindType theType, int theSmall, int theBig) {
            BlindSchedule blind = new BlindSchedule();
            blind.Type = theType;
            blind.SmallBlind = theSmall;
            blind.BigBlind = theBig;
            blind.Duration = 20;
            return blind;
        }

        /// <summary>
        /// For example, a round, a break, then a round gives "R1 B1 R2".
        /// </summary>
        private static string Levels(Tournament theTournament) {
            List<string> levels = new List<string>();
            foreach (BlindSchedule blind in theTournament.BlindSchedules) {
                levels.Add((blind.Type == BlindType.Round ? "R" : "B") + blind.Level);
            }
            return string.Join(" ", levels);
        }

        [Fact]
        public void PlayersMoveBetweenAvailableAndEntered() {
            Tournament tournament = new Tournament();
            List<Player> database = new List<Player> { NewPlayer("ann"), NewPlayer("bob") };
            // Adding the same list twice still leaves two available players, so repeats are
            // ignored.
            tournament.AddAvailablePlayers(database);
            tournament.AddAvailablePlayers(database);
            Assert.Equal(2, tournament.AvailablePlayers.Count);

            tournament.AddPlayer(database[0]);
            Assert.True(tournament.RemoveAvailablePlayer(database[0]));
            Assert.Equal(new[] { "bob" }, tournament.AvailablePlayers.ConvertAll(p => p.UserName));
            Assert.Same(database[0], Assert.Single(tournament.Players));

            tournament.RemovePlayer(database[0]);
            // AddAvailablePlayer is expected to return 0 on success and -1 when ann is already
            // available, even for a different object with that name.
            Assert.Equal(0, tournament.AddAvailablePlayer(database[0]));
            Assert.Equal(-1, tournament.AddAvailablePlayer(NewPlayer("ann")));
            Assert.Empty(tournament.Players);
            Assert.Equal(2, tournament.AvailablePlayers.Count);
        }

        [Fact]
        public void BlindScheduleByHandNumbersRoundsAndBreaksEachFromOne() {
            // Rounds and breaks are numbered in separate sequences from 1, and a break's blinds
            // are stored as 0 whatever was passed in. The Last values come from the final round,
            // 15/30 over 20 minutes.
            Tournament tournament = new Tournament();
            tournament.AddBlindSchedule(Entry(BlindType.Round, 5, 10));
            tournament.AddBlindSchedule(Entry(BlindType.Round, 10, 20));
            tournament.AddBlindSchedule(Entry(BlindType.Break, 50, 100));
            tournament.AddBlindSchedule(Entry(BlindType.Round, 15, 30));
            Assert.Equal("R1 R2 B1 R3", Levels(tournament));
            Assert.Equal(0, tournament.BlindSchedules[2].BigBlind);
            Assert.Equal(15, tournament.LastSmallBlind);
            Assert.Equal(30, tournament.LastBigBlind);
            Assert.Equal(20, tournament.LastDuration);

            // Inserting a break at index 1 pushes the old R2 down, and everything after it is
            // renumbered: B1 becomes B2.
            tournament.InsertBlindSchedule(1, Entry(BlindType.Break, 0, 0));
            Assert.Equal("R1 B1 R2 B2 R3", Levels(tournament));
            // Index 2 is now the round with blinds 10/20. Once it is removed, the rounds after it
            // close the gap, so the old R3 becomes R2.
            tournament.DeleteBlindSchedule(tournament.BlindSchedules[2]);
            Assert.Equal("R1 B1 B2 R2", Levels(tournament));
            tournament.AddBlindSchedule(Entry(BlindType.Round, 20, 40));
            Assert.Equal("R1 B1 B2 R2 R3", Levels(tournament));

            // After clearing, numbering starts again at R1.
            tournament.ClearBlindSchedules();
            tournament.AddBlindSchedule(Entry(BlindType.Round, 5, 10));
            Assert.Equal("R1", Levels(tournament));
        }

        [Fact]
        public void WizardGeneratesTheScheduleAndLaterRoundsContinueIt() {
            BlindWizard wizard = new BlindWizard();
            wizard.SmallBlind = 10;
            wizard.BigBlind = 25;
            wizard.IncreaseBlindsBy = 10;
            wizard.NumberOfLevels = 3;
            wizard.MinutesPerLevel = 20;
            wizard.Antes = 1;
            Tournament tournament = new Tournament();
            tournament.AddBlindSchedule(Entry(BlindType.Round, 1, 2));
            tournament.AutoGenerateBlindSchedule(wizard.SmallBlind, wizard.BigBlind, wizard.NumberOfLevels,
                wizard.IncreaseBlindsBy, wizard.MinutesPerLevel, wizard.Antes);

            Assert.Equal(new[] { "10/25", "20/50", "30/75" },
                tournament.BlindSchedules.ConvertAll(b => b.SmallBlind + "/" + b.BigBlind));
            Assert.All(tournament.BlindSchedules, b => Assert.Equal(20, b.Duration));
            Assert.All(tournament.BlindSchedules, b => Assert.Equal(1, b.Ante));
            tournament.AddBlindSchedule(Entry(BlindType.Round, 20, 40));
            Assert.Equal("R1 R2 R3 R4", Levels(tournament));
        }

        [Fact]
        public void RandomSeatingSeatsEveryPlayerStillInOnce() {
            Tournament tournament = WithPlayers(24);
            Player knockedOut = tournament.Players[5];
            tournament.KnockOut(knockedOut);
            string message = null;
            Assert.Equal(1, tournament.RandomSeating(8, ref message));

            int[] perTable = new int[3];
            HashSet<Player> seated = new HashSet<Player>();
            for (int table = 0; table < 3; table++) {
                for (int seat = 1; seat <= 8; seat++) {
                    Player player = tournament.GetSeatedPlayer(table, seat);
                    if (player != null) {
                        perTable[table]++;
                        Assert.True(seated.Add(player));
                    }
                }
            }
            Assert.Equal(new[] { 8, 8, 7 }, perTable);
            Assert.DoesNotContain(knockedOut, seated);
            Assert.Equal(-1, knockedOut.CurrentTable);
        }

        [Fact]
        public void RandomSeatingRefusesMoreThanTenTables() {
            string message = null;
            Assert.Equal(-1, WithPlayers(11).RandomSeating(1, ref message));
            Assert.Contains("10 tables", message);
            message = null;
            Assert.Equal(-1, WithPlayers(21).RandomSeating(2, ref message));
            Assert.NotNull(message);
        }

        [Fact]
        public void ClockRefusesAnEmptyScheduleAndStepsThroughTheLevels() {
            Tournament tournament = new Tournament();
            Assert.False(tournament.StartGame());

            int[] smalls = { 5, 10, 0, 15, 20 };
            foreach (int small in smalls) {
                tournament.AddBlindSchedule(Entry(small == 0 ? BlindType.Break : BlindType.Round, small, small * 2));
            }
            Assert.True(tournament.StartGame());
            Assert.Equal("Round 1", tournament.CurrentRoundAsLongString);
            Assert.Equal(10, tournament.CurrentBigBlind);
            // FindNextBlindSchedule skips breaks: from R1 it returns R2 (small blind 10), and from
            // R2 it returns R3 (small blind 15).
            Assert.Equal(10, tournament.FindNextBlindSchedule.SmallBlind);
            DateTime start = tournament.CurrentBlindSchedule.StartTime;
            // The next break starts after two 20-minute rounds, R1 and R2, so 40 minutes after R1
            // began.
            Assert.Equal(start.AddMinutes(40), tournament.GetNextStartTime(BlindType.Break));

            tournament.NextRound();
            Assert.Equal(15, tournament.FindNextBlindSchedule.SmallBlind);
            tournament.NextRound();
            Assert.Equal("B1", tournament.CurrentRoundAsString);
            Assert.Equal(0, tournament.CurrentSmallBlind);
            tournament.NextRound();
            Assert.Equal("Round 3", tournament.CurrentRoundAsLongString);
            // No break is left after R3, so the call returns DateTime(0).
            Assert.Equal(new DateTime(0), tournament.GetNextStartTime(BlindType.Break));
            tournament.NextRound();
            // A second NextRound at the last level leaves the clock on R4. There, the next
            // schedule is the current one.
            tournament.NextRound();
            Assert.Equal("Round 4", tournament.CurrentRoundAsLongString);
            Assert.Same(tournament.CurrentBlindSchedule, tournament.FindNextBlindSchedule);
        }

        [Fact]
        public void KnockOutsRankThePlayersAndUndoPutsThemBack() {
            Tournament tournament = WithPlayers(3);
            Player first = tournament.Players[0], second = tournament.Players[1], third = tournament.Players[2];
            tournament.KnockOut(second);
            Assert.Equal(3, second.Rank);
            tournament.KnockOut(second);
            Assert.Equal(3, second.Rank);
            tournament.KnockOut(third);
            Assert.Equal(2, third.Rank);
            Assert.Equal(1, first.Rank);
            Assert.Equal(1, tournament.ActivePlayersCount);
            Assert.Equal(new[] { first, third, second }, tournament.Players);

            // Undoing third also takes first's win away, putting both back to rank 0 while second
            // keeps rank 3.
            tournament.UndoKnockOut(third);
            Assert.Equal(0, first.Rank);
            Assert.Equal(0, third.Rank);
            Assert.True(third.In);
            Assert.Equal(2, tournament.ActivePlayersCount);
            Assert.Equal(new[] { first, third, second }, tournament.Players);
        }

        [Fact]
        public void PayoutsStartAt60_30_10AndThePrizeCountsEveryEntry() {
            Tournament tournament = WithPlayers(2);
            Assert.Equal(new[] { 60, 30, 10, 0, 0, 0, 0, 0, 0, 0 }, tournament.Payouts);
            tournament.BuyIn = 2.5f;
            tournament.KnockOut(tournament.Players[0]);
            Assert.Equal(5.0f, tournament.TotalPrize);
            Assert.Equal(3.0f, tournament.TotalPrize * tournament.Payout1 / 100);
        }

        [Fact]
        public void SavedTournamentOpensAgain() {
            Tournament tournament = WithPlayers(2);
            tournament.Name = "Friday";
            tournament.BuyIn = 2.5f;
            tournament.StartingChips = 1500;
            string message = null;
            tournament.RandomSeating(10, ref message);
            tournament.AddBlindSchedule(Entry(BlindType.Round, 5, 10));
            tournament.AddBlindSchedule(Entry(BlindType.Break, 0, 0));
            tournament.AddBlindSchedule(Entry(BlindType.Round, 10, 20));
            tournament.Payouts = new[] { 40000, 30, 10, 0, 0, 0, 0, 0, 0, 5, 7 };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try {
                new XMLTournament(file, tournament).Save();
                Tournament opened = new Tournament();
                new XMLTournament(file, opened).Load();

                Assert.Equal("Friday", opened.Name);
                Assert.Equal(2.5f, opened.BuyIn);
                Assert.Equal(1500, opened.StartingChips);
                Assert.Equal(tournament.Players.ConvertAll(p => p.UserName + p.CurrentTable + p.CurrentSeat),
                    opened.Players.ConvertAll(p => p.UserName + p.CurrentTable + p.CurrentSeat));
                Assert.Equal("R1 B1 R2", Levels(opened));
                Assert.Equal(20, opened.BlindSchedules[2].BigBlind);
                Assert.Equal(tournament.Payouts, opened.Payouts);
            }
            finally {
                File.Delete(file);
            }
        }
    }
}
