/*
 * The main window: it edits a player database and one Tournament through tabs, and runs a blind
 * clock. Handlers write control values straight into m_Tournament. The Refresh methods rebuild
 * views from it in a chain: RefreshTournament calls RefreshAvailablePlayers, which calls
 * RefreshEntries, which updates payouts, seating and standings. The File menu swaps or saves the
 * tournament through XMLTournament. A one-second timer drives the clock using m_ClockRunning,
 * m_ClockPaused and m_PausedLeft. Time left comes from the current blind entry's StartTime and
 * Duration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PTD.data;
using PTD.util;

namespace PTD {
    /// <summary>
    /// The main window that Program.Main runs. It holds the player database (players.xml in the
    /// working folder) and one Tournament, and shows them on a tab for each part.
    /// </summary>
    public class FrmLite : Form {
        /// <summary>
        /// Shared with FrmContact dialogs, and saved after every add, edit or delete.
        /// </summary>
        private XMLPlayers m_XMLPlayers;
        /// <summary>
        /// Replaced whole by SetTournament. Handlers always read this field, so none keeps the old
        /// instance.
        /// </summary>
        private Tournament m_Tournament;

        /// <summary>
        /// True from a successful Start until the last entry runs out or the tournament is
        /// replaced. It gates Next round and Pause.
        /// </summary>
        private bool m_ClockRunning;
        /// <summary>
        /// While true, TimeLeft returns the frozen m_PausedLeft instead of reading the wall clock.
        /// </summary>
        private bool m_ClockPaused;
        // While paused, the time the current entry still had when the pause began.
        private TimeSpan m_PausedLeft;

        public FrmLite() {
            InitializeComponent();
            m_XMLPlayers = new XMLPlayers();
            // Must exist before RefreshPlayers, which goes on to read m_Tournament through
            // RefreshAvailablePlayers.
            m_Tournament = new Tournament();
            RefreshPlayers();
            RefreshTournament();
        }

        #region File menu

        /// <summary>
        /// Drops the current tournament without saving.
        /// </summary>
        private void mnuNew_Click(object sender, EventArgs e) {
            SetTournament(new Tournament());
        }

        /// <summary>
        /// Loads into a fresh Tournament, so a failed load leaves the open tournament and clock
        /// untouched.
        /// </summary>
        private void mnuOpen_Click(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Tournaments (*.xml)|*.xml|All files (*.*)|*.*";
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            Tournament tournament = new Tournament();
            try {
                new XMLTournament(dialog.FileName, tournament).Load();
            }
            catch (Exception ex) {
                MessageBox.Show(this, "The tournament could not be opened: " + ex.Message, "Open",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            AppManager.GetAppManager().Debug(" Opened tournament " + dialog.FileName);
            SetTournament(tournament);
        }

        /// <summary>
        /// Always asks for a path; no file name is remembered between saves.
        /// </summary>
        private void mnuSave_Click(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Tournaments (*.xml)|*.xml|All files (*.*)|*.*";
            dialog.DefaultExt = "xml";
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            try {
                new XMLTournament(dialog.FileName, m_Tournament).Save();
            }
            catch (Exception ex) {
                MessageBox.Show(this, "The tournament could not be saved: " + ex.Message, "Save",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            AppManager.GetAppManager().Debug(" Saved tournament to " + dialog.FileName);
        }

        private void mnuExit_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Stopping the timer keeps clockTimer_Tick, which expects a current blind entry, from
        /// running against the new tournament before Start.
        /// </summary>
        private void SetTournament(Tournament theTournament) {
            clockTimer.Stop();
            m_ClockRunning = false;
            m_ClockPaused = false;
            m_Tournament = theTournament;
            RefreshTournament();
        }

        /// <summary>
        /// Setting each control's Value fires its ValueChanged handler, which writes the same value
        /// back. Loaded values must fit each control's range (0 to 1000000; payouts 0 to 100), or
        /// the setter throws. Payouts needs at least ten entries.
        /// </summary>
        private void RefreshTournament() {
            txtName.Text = m_Tournament.Name;
            numBuyIn.Value = (decimal)m_Tournament.BuyIn;
            numStartingChips.Value = m_Tournament.StartingChips;
            for (int i = 0; i < numPayouts.Length; i++) {
                numPayouts[i].Value = m_Tournament.Payouts[i];
            }
            chkPauseAfterRound.Checked = m_Tournament.PauseAfterRound;
            RefreshAvailablePlayers();
            RefreshBlinds();
            RefreshClock();
        }

        #endregion

        #region Players tab

        private void btnAddPlayer_Click(object sender, EventArgs e) {
            if (new FrmContact(m_XMLPlayers, null).ShowDialog(this) == DialogResult.OK) {
                RefreshPlayers();
            }
        }

        /// <summary>
        /// The Tag holds the Player set by RefreshPlayers. MultiSelect is off, so item 0 is the
        /// only selection.
        /// </summary>
        private void btnEditPlayer_Click(object sender, EventArgs e) {
            if (lvPlayers.SelectedItems.Count == 0) {
                return;
            }
            Player player = (Player)lvPlayers.SelectedItems[0].Tag;
            if (new FrmContact(m_XMLPlayers, player).ShowDialog(this) == DialogResult.OK) {
                RefreshPlayers();
            }
        }

        /// <summary>
        /// No confirmation. A player already entered stays in m_Tournament.Players; only the
        /// available list loses them.
        /// </summary>
        private void btnDeletePlayer_Click(object sender, EventArgs e) {
            if (lvPlayers.SelectedItems.Count == 0) {
                return;
            }
            m_XMLPlayers.DeletePlayer((Player)lvPlayers.SelectedItems[0].Tag);
            m_XMLPlayers.Save();
            RefreshPlayers();
        }

        /// <summary>
        /// The name column is trimmed, so a first name "" and last name "Lee" shows "Lee", not "
        /// Lee".
        /// </summary>
        private void RefreshPlayers() {
            lvPlayers.Items.Clear();
            foreach (Player player in m_XMLPlayers.GetPlayers().Values) {
                ListViewItem item = new ListViewItem(new string[] {
                    player.UserName, (player.Firstname + " " + player.Lastname).Trim(),
                    player.HomePhone, player.MobilePhone });
                item.Tag = player;
                lvPlayers.Items.Add(item);
            }
            RefreshAvailablePlayers();
        }

        #endregion

        #region Tournament tab

        /// <summary>
        /// The available players are the database's, less those entered (by username).
        /// </summary>
        private void RefreshAvailablePlayers() {
            List<Player> available = new List<Player>();
            foreach (Player player in m_XMLPlayers.GetPlayers().Values) {
                // Find is a linear search, so this costs database size times entry count.
                if (m_Tournament.Players.Find(delegate(Player o) {
                    return o.UserName == player.UserName;
                }) == null) {
                    available.Add(player);
                }
            }
            // Rebuilt from scratch, so the order follows the database's Values order, not the
            // history of entries and removals.
            m_Tournament.ClearAllAvailablePlayers();
            m_Tournament.AddAvailablePlayers(available);
            RefreshEntries();
        }

        /// <summary>
        /// Both lists hold Player objects and show UserName through DisplayMember, so SelectedItem
        /// casts back to Player.
        /// </summary>
        private void RefreshEntries() {
            lstAvailable.Items.Clear();
            lstAvailable.Items.AddRange(m_Tournament.AvailablePlayers.ToArray());
            lstEntered.Items.Clear();
            lstEntered.Items.AddRange(m_Tournament.Players.ToArray());
            lblEnteredCount.Text = "Players entered: " + m_Tournament.Players.Count;
            RefreshPayouts();
            RefreshSeating();
            RefreshStandings();
        }

        private void btnEnterPlayer_Click(object sender, EventArgs e) {
            // `as` gives null when nothing is selected, and the click then does nothing.
            Player player = lstAvailable.SelectedItem as Player;
            if (player != null) {
                m_Tournament.AddPlayer(player);
                m_Tournament.RemoveAvailablePlayer(player);
                RefreshEntries();
            }
        }

        private void btnRemovePlayer_Click(object sender, EventArgs e) {
            Player player = lstEntered.SelectedItem as Player;
            if (player != null) {
                m_Tournament.RemovePlayer(player);
                // Appended at the end, so the available order can differ until the next
                // RefreshAvailablePlayers.
                m_Tournament.AddAvailablePlayer(player);
                RefreshEntries();
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e) {
            m_Tournament.Name = txtName.Text;
        }

        /// <summary>
        /// The payout amounts are recomputed from TotalPrize after the buy-in changes.
        /// </summary>
        private void numBuyIn_ValueChanged(object sender, EventArgs e) {
            m_Tournament.BuyIn = (float)numBuyIn.Value;
            RefreshPayouts();
        }

        private void numStartingChips_ValueChanged(object sender, EventArgs e) {
            m_Tournament.StartingChips = (int)numStartingChips.Value;
        }

        #endregion

        #region Blinds tab

        private BlindSchedule NewBlindSchedule() {
            BlindSchedule blind = new BlindSchedule();
            // Index 1 is "Break" in the combo's item order; anything else makes a Round. Level and
            // ante are not set here.
            blind.Type = cboBlindType.SelectedIndex == 1 ? BlindType.Break : BlindType.Round;
            blind.SmallBlind = (int)numSmallBlind.Value;
            blind.BigBlind = (int)numBigBlind.Value;
            blind.Duration = (int)numMinutes.Value;
            return blind;
        }

        private void btnAddBlind_Click(object sender, EventArgs e) {
            m_Tournament.AddBlindSchedule(NewBlindSchedule());
            RefreshBlinds();
        }

        private void btnInsertBlind_Click(object sender, EventArgs e) {
            if (lvBlinds.SelectedIndices.Count > 0) {
                // Inserts at the selected row's index; nothing happens without a selection.
                m_Tournament.InsertBlindSchedule(lvBlinds.SelectedIndices[0], NewBlindSchedule());
                RefreshBlinds();
            }
        }

        private void btnDeleteBlind_Click(object sender, EventArgs e) {
            if (lvBlinds.SelectedItems.Count > 0) {
                m_Tournament.DeleteBlindSchedule((BlindSchedule)lvBlinds.SelectedItems[0].Tag);
                RefreshBlinds();
            }
        }

        private void btnClearBlinds_Click(object sender, EventArgs e) {
            m_Tournament.ClearBlindSchedules();
            RefreshBlinds();
        }

        /// <summary>
        /// BlindWizard only carries the values here. They reach AutoGenerateBlindSchedule in a
        /// different order: NumberOfLevels before IncreaseBlindsBy.
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e) {
            BlindWizard wizard = new BlindWizard();
            wizard.SmallBlind = (int)numWizardSmallBlind.Value;
            wizard.BigBlind = (int)numWizardBigBlind.Value;
            wizard.IncreaseBlindsBy = (int)numWizardIncrease.Value;
            wizard.NumberOfLevels = (int)numWizardLevels.Value;
            wizard.MinutesPerLevel = (int)numWizardMinutes.Value;
            wizard.Antes = (int)numWizardAnte.Value;
            m_Tournament.AutoGenerateBlindSchedule(wizard.SmallBlind, wizard.BigBlind,
                                                   wizard.NumberOfLevels, wizard.IncreaseBlindsBy,
                                                   wizard.MinutesPerLevel, wizard.Antes);
            RefreshBlinds();
        }

        private void RefreshBlinds() {
            lvBlinds.Items.Clear();
            foreach (BlindSchedule blind in m_Tournament.BlindSchedules) {
                ListViewItem item = new ListViewItem(new string[] {
                    blind.Type.ToString(), blind.Level.ToString(), blind.SmallBlind.ToString(),
                    blind.BigBlind.ToString(), blind.Duration.ToString(), blind.Ante.ToString() });
                item.Tag = blind;
                lvBlinds.Items.Add(item);
            }
            // The entry fields are preset from the tournament's last values, which must fit 0 to
            // 1000000 or the setter throws.
            numSmallBlind.Value = m_Tournament.LastSmallBlind;
            numBigBlind.Value = m_Tournament.LastBigBlind;
            numMinutes.Value = m_Tournament.LastDuration;
        }

        #endregion

        #region Seating tab

        private void btnSeatPlayers_Click(object sender, EventArgs e) {
            string message = null;
            // Returns -1 on failure and fills message through ref. The seating list is refreshed
            // either way.
            if (m_Tournament.RandomSeating((int)numPlayersPerTable.Value, ref message) == -1) {
                MessageBox.Show(this, message, "Seating", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            RefreshSeating();
        }

        /// <summary>
        /// Tables are held from 0 and shown from 1; RandomSeating fills at most ten.
        /// </summary>
        private void RefreshSeating() {
            lvSeating.Items.Clear();
            for (int table = 0; table < 10; table++) {
                // Seats 1 up to the player count are probed at each table, so 12 players cost 120
                // lookups. Only occupied seats are listed.
                for (int seat = 1; seat <= m_Tournament.Players.Count; seat++) {
                    Player player = m_Tournament.GetSeatedPlayer(table, seat);
                    if (player != null) {
                        lvSeating.Items.Add(new ListViewItem(new string[] {
                            (table + 1).ToString(), seat.ToString(), player.UserName }));
                    }
                }
            }
        }

        #endregion

        #region Clock tab

        private void btnStart_Click(object sender, EventArgs e) {
            if (!m_Tournament.StartGame()) {
                MessageBox.Show(this, "The blind schedule is empty. Add rounds on the Blinds tab first.",
                                "Start", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The flags are set before LevelStarted so its RefreshClock shows a running clock.
            m_ClockRunning = true;
            m_ClockPaused = false;
            LevelStarted();
            clockTimer.Start();
        }

        private void btnNextRound_Click(object sender, EventArgs e) {
            // The same bound clockTimer_Tick uses to decide a further entry exists, so the last
            // entry can't be skipped past.
            if (m_ClockRunning && m_Tournament.CurrentRound < m_Tournament.BlindSchedules.Count) {
                NextLevel();
            }
        }

        private void btnPause_Click(object sender, EventArgs e) {
            if (m_ClockRunning && !m_ClockPaused) {
                // Read before the flag is set, because TimeLeft returns m_PausedLeft once paused.
                m_PausedLeft = TimeLeft;
                m_ClockPaused = true;
                RefreshClock();
            }
        }

        /// <summary>
        /// The current entry's start moves by the length of the pause, so the time left goes on
        /// from where it stopped, and so do the times that GetNextStartTime counts from it.
        /// </summary>
        private void btnResume_Click(object sender, EventArgs e) {
            if (m_ClockPaused) {
                BlindSchedule current = m_Tournament.CurrentBlindSchedule;
                // A 20-minute entry paused with 7:00 left and resumed at 10:00:00 gets a start of
                // 9:47:00, so it ends at 10:07:00.
                current.StartTime = DateTime.Now - (TimeSpan.FromMinutes(current.Duration) - m_PausedLeft);
                m_ClockPaused = false;
                RefreshClock();
            }
        }

        private void chkPauseAfterRound_CheckedChanged(object sender, EventArgs e) {
            // Read by clockTimer_Tick when an entry runs out.
            m_Tournament.PauseAfterRound = chkPauseAfterRound.Checked;
        }

        private void clockTimer_Tick(object sender, EventArgs e) {
            // Advances only when not paused and the entry has reached zero. The display still
            // refreshes every second.
            if (!m_ClockPaused && TimeLeft <= TimeSpan.Zero) {
                if (m_Tournament.CurrentRound < m_Tournament.BlindSchedules.Count) {
                    NextLevel();
                    if (m_Tournament.PauseAfterRound) {
                        // Runs after NextLevel, so the pause freezes the new entry's time.
                        btnPause_Click(sender, e);
                    }
                }
                else {
                    // The last entry of the schedule has run out.
                    clockTimer.Stop();
                    // With the timer stopped, TimeLeft goes negative, but RefreshClock clamps it
                    // to 0:00.
                    m_ClockRunning = false;
                }
            }
            RefreshClock();
        }

        private void NextLevel() {
            m_Tournament.NextRound();
            if (m_ClockPaused) {
                // Advancing during a pause resets the frozen time to the new entry's full length.
                // A 15-minute entry resumes from 15:00.
                m_PausedLeft = TimeSpan.FromMinutes(m_Tournament.CurrentBlindSchedule.Duration);
            }
            LevelStarted();
        }

        private void LevelStarted() {
            AppManager.GetAppManager().Debug(" " + m_Tournament.CurrentRoundAsLongString + " started, blinds " +
                                             m_Tournament.CurrentSmallBlind + "/" + m_Tournament.CurrentBigBlind);
            RefreshClock();
        }

        /// <summary>
        /// Negative once the entry has ended. Example: a start of 10:00, 20 minutes, and now
        /// 10:19:30 gives 0:30. When not paused, a current entry is required.
        /// </summary>
        private TimeSpan TimeLeft {
            get {
                if (m_ClockPaused) {
                    return m_PausedLeft;
                }
                BlindSchedule current = m_Tournament.CurrentBlindSchedule;
                return current.StartTime.AddMinutes(current.Duration) - DateTime.Now;
            }
        }

        private void RefreshClock() {
            BlindSchedule current = m_Tournament.CurrentBlindSchedule;
            lblRound.Text = m_Tournament.CurrentRoundAsLongString;
            if (current == null) {
                lblBlinds.Text = "Blinds: -";
                lblTimeLeft.Text = "--:--";
                lblNextBlinds.Text = "Next blinds: -";
                lblNextBreak.Text = "Next break: -";
                return;
            }

            lblBlinds.Text = "Blinds: " + m_Tournament.CurrentSmallBlind + " / " + m_Tournament.CurrentBigBlind +
                             (current.Ante > 0 ? "   Ante: " + current.Ante : "");
            // Clamps to zero and rounds up, so 59.2 seconds shows 1:00. The minutes cast keeps 75
            // minutes as 75:00.
            TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(Math.Max(0, TimeLeft.TotalSeconds)));
            lblTimeLeft.Text = string.Format("{0}:{1:00}", (int)left.TotalMinutes, left.Seconds) +
                               (m_ClockPaused ? " (paused)" : "");
            BlindSchedule next = m_Tournament.FindNextBlindSchedule;
            // The current entry being returned is taken to mean there is no later one.
            lblNextBlinds.Text = "Next blinds: " + (next == current ? "none" : next.SmallBlind + " / " + next.BigBlind);
            DateTime nextBreak = m_Tournament.GetNextStartTime(BlindType.Break);
            // DateTime(0) is treated as "no break ahead".
            lblNextBreak.Text = "Next break: " + (nextBreak == new DateTime(0) ? "none" : nextBreak.ToString("HH:mm:ss"));
        }

        private void btnKnockOut_Click(object sender, EventArgs e) {
            if (lvStandings.SelectedItems.Count > 0) {
                // Only the standings refresh; the seating is left as it was.
                m_Tournament.KnockOut((Player)lvStandings.SelectedItems[0].Tag);
                RefreshStandings();
            }
        }

        private void btnUndoKnockOut_Click(object sender, EventArgs e) {
            if (lvStandings.SelectedItems.Count > 0) {
                m_Tournament.UndoKnockOut((Player)lvStandings.SelectedItems[0].Tag);
                RefreshStandings();
            }
        }

        private void RefreshStandings() {
            lvStandings.Items.Clear();
            foreach (Player player in m_Tournament.Players) {
                ListViewItem item = new ListViewItem(new string[] {
                    player.UserName, player.In ? "In" : "Out", player.Rank == 0 ? "" : player.Rank.ToString() });
                item.Tag = player;
                lvStandings.Items.Add(item);
            }
            lblPlayersLeft.Text = "Players left: " + m_Tournament.ActivePlayersCount + " of " + m_Tournament.Players.Count;
        }

        #endregion

        #region Payouts tab

        private void numPayout_ValueChanged(object sender, EventArgs e) {
            // One handler serves all ten boxes; the sender's index is the place, 0 for first.
            int place = Array.IndexOf(numPayouts, sender);
            m_Tournament.Payouts[place] = (int)numPayouts[place].Value;
            RefreshPayouts();
        }

        private void RefreshPayouts() {
            float total = m_Tournament.TotalPrize;
            lblTotalPrize.Text = "Total prize: " + total.ToString("0.00");
            for (int i = 0; i < lblAmounts.Length; i++) {
                // The amount is total times percent over 100, so 200.00 at 50 gives 100.00.
                // Nothing checks that the percentages sum to 100.
                lblAmounts[i].Text = (total * m_Tournament.Payouts[i] / 100).ToString("0.00");
            }
        }

        #endregion

        #region Layout

        private static Label NewLabel(Control theParent, string theText, int theX, int theY, int theWidth) {
            Label label = new Label();
            label.Location = new Point(theX, theY);
            label.Size = new Size(theWidth, 20);
            label.Text = theText;
            theParent.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Value is set after Minimum and Maximum, since an out-of-range Value throws.
        /// </summary>
        private static NumericUpDown NewNumber(Control theParent, string theLabel, int theX, int theY,
                                               decimal theMinimum, decimal theValue) {
            NewLabel(theParent, theLabel, theX, theY + 3, 110);
            NumericUpDown number = new NumericUpDown();
            number.Location = new Point(theX + 115, theY);
            number.Size = new Size(90, 20);
            number.Minimum = theMinimum;
            number.Maximum = 1000000;
            number.Value = theValue;
            theParent.Controls.Add(number);
            return number;
        }

        private static Button NewButton(Control theParent, string theText, int theX, int theY, EventHandler theClick) {
            Button button = new Button();
            button.Location = new Point(theX, theY);
            button.Size = new Size(100, 25);
            button.Text = theText;
            button.Click += theClick;
            theParent.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Column width example: 600 wide with 4 columns gives 144 each. HideSelection is off, so
        /// the selection stays visible while a button has focus.
        /// </summary>
        private static ListView NewListView(Control theParent, int theX, int theY, int theWidth, int theHeight,
                                            params string[] theColumns) {
            ListView listView = new ListView();
            listView.Location = new Point(theX, theY);
            listView.Size = new Size(theWidth, theHeight);
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.MultiSelect = false;
            foreach (string column in theColumns) {
                listView.Columns.Add(column, (theWidth - 24) / theColumns.Length);
            }
            theParent.Controls.Add(listView);
            return listView;
        }

        private static TabPage NewTab(TabControl theParent, string theText) {
            TabPage tab = new TabPage(theText);
            tab.Padding = new Padding(3);
            theParent.TabPages.Add(tab);
            return tab;
        }

        /// <summary>
        /// Each ValueChanged or CheckedChanged handler is attached after its control's starting
        /// value is set, so none fires while m_Tournament is still null. The tab control is added
        /// before the menu strip, so the Fill dock lays out after the top-docked menu and isn't
        /// covered by it.
        /// </summary>
        private void InitializeComponent() {
            this.menuStrip = new MenuStrip();
            this.mnuFile = new ToolStripMenuItem("&File");
            this.mnuFile.DropDownItems.Add("&New", null, new EventHandler(this.mnuNew_Click));
            this.mnuFile.DropDownItems.Add("&Open...", null, new EventHandler(this.mnuOpen_Click));
            this.mnuFile.DropDownItems.Add("&Save...", null, new EventHandler(this.mnuSave_Click));
            this.mnuFile.DropDownItems.Add(new ToolStripSeparator());
            this.mnuFile.DropDownItems.Add("E&xit", null, new EventHandler(this.mnuExit_Click));
            this.menuStrip.Items.Add(this.mnuFile);

            this.tabControl = new TabControl();
            this.tabControl.Dock = DockStyle.Fill;
            this.clockTimer = new Timer();
            this.clockTimer.Interval = 1000;
            this.clockTimer.Tick += new EventHandler(this.clockTimer_Tick);

            // Players
            TabPage tabPlayers = NewTab(this.tabControl, "Players");
            this.lvPlayers = NewListView(tabPlayers, 8, 8, 600, 440, "Username", "Name", "Home phone", "Mobile phone");
            NewButton(tabPlayers, "Add...", 620, 8, new EventHandler(this.btnAddPlayer_Click));
            NewButton(tabPlayers, "Edit...", 620, 40, new EventHandler(this.btnEditPlayer_Click));
            NewButton(tabPlayers, "Delete", 620, 72, new EventHandler(this.btnDeletePlayer_Click));

            // Tournament
            TabPage tabTournament = NewTab(this.tabControl, "Tournament");
            NewLabel(tabTournament, "Name", 8, 11, 110);
            this.txtName = new TextBox();
            this.txtName.Location = new Point(123, 8);
            this.txtName.Size = new Size(250, 20);
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            tabTournament.Controls.Add(this.txtName);
            this.numBuyIn = NewNumber(tabTournament, "Buy-in", 8, 36, 0, 2);
            this.numBuyIn.DecimalPlaces = 2;
            this.numBuyIn.Increment = 0.5m;
            this.numBuyIn.ValueChanged += new EventHandler(this.numBuyIn_ValueChanged);
            this.numStartingChips = NewNumber(tabTournament, "Starting chips", 8, 64, 0, 40);
            this.numStartingChips.ValueChanged += new EventHandler(this.numStartingChips_ValueChanged);
            NewLabel(tabTournament, "Available", 8, 100, 200);
            this.lstAvailable = new ListBox();
            this.lstAvailable.Location = new Point(8, 122);
            this.lstAvailable.Size = new Size(250, 300);
            this.lstAvailable.DisplayMember = "UserName";
            tabTournament.Controls.Add(this.lstAvailable);
            NewButton(tabTournament, "Enter >", 270, 200, new EventHandler(this.btnEnterPlayer_Click));
            NewButton(tabTournament, "< Remove", 270, 232, new EventHandler(this.btnRemovePlayer_Click));
            NewLabel(tabTournament, "Entered", 382, 100, 200);
            this.lstEntered = new ListBox();
            this.lstEntered.Location = new Point(382, 122);
            this.lstEntered.Size = new Size(250, 300);
            this.lstEntered.DisplayMember = "UserName";
            tabTournament.Controls.Add(this.lstEntered);
            this.lblEnteredCount = NewLabel(tabTournament, "", 382, 430, 250);

            // Blinds
            TabPage tabBlinds = NewTab(this.tabControl, "Blinds");
            this.lvBlinds = NewListView(tabBlinds, 8, 8, 440, 440, "Type", "Level", "Small", "Big", "Minutes", "Ante");
            NewLabel(tabBlinds, "Type", 460, 11, 110);
            this.cboBlindType = new ComboBox();
            this.cboBlindType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBlindType.Items.AddRange(new object[] { "Round", "Break" });
            this.cboBlindType.SelectedIndex = 0;
            this.cboBlindType.Location = new Point(575, 8);
            this.cboBlindType.Size = new Size(90, 20);
            tabBlinds.Controls.Add(this.cboBlindType);
            this.numSmallBlind = NewNumber(tabBlinds, "Small blind", 460, 36, 0, 5);
            this.numBigBlind = NewNumber(tabBlinds, "Big blind", 460, 64, 0, 10);
            this.numMinutes = NewNumber(tabBlinds, "Minutes", 460, 92, 0, 10);
            NewButton(tabBlinds, "Add", 460, 122, new EventHandler(this.btnAddBlind_Click));
            NewButton(tabBlinds, "Insert", 565, 122, new EventHandler(this.btnInsertBlind_Click));
            NewButton(tabBlinds, "Delete", 460, 152, new EventHandler(this.btnDeleteBlind_Click));
            NewButton(tabBlinds, "Clear", 565, 152, new EventHandler(this.btnClearBlinds_Click));
            NewLabel(tabBlinds, "Blind wizard", 460, 200, 200).Font = new Font(this.Font, FontStyle.Bold);
            this.numWizardSmallBlind = NewNumber(tabBlinds, "Start small blind", 460, 224, 1, 5);
            this.numWizardBigBlind = NewNumber(tabBlinds, "Start big blind", 460, 252, 1, 10);
            this.numWizardIncrease = NewNumber(tabBlinds, "Increase blinds by", 460, 280, 0, 5);
            this.numWizardLevels = NewNumber(tabBlinds, "Number of levels", 460, 308, 1, 10);
            this.numWizardMinutes = NewNumber(tabBlinds, "Minutes per level", 460, 336, 1, 20);
            this.numWizardAnte = NewNumber(tabBlinds, "Ante", 460, 364, 0, 0);
            NewButton(tabBlinds, "Generate", 565, 394, new EventHandler(this.btnGenerate_Click));

            // Seating
            TabPage tabSeating = NewTab(this.tabControl, "Seating");
            this.numPlayersPerTable = NewNumber(tabSeating, "Players per table", 8, 8, 1, 10);
            NewButton(tabSeating, "Seat players", 230, 6, new EventHandler(this.btnSeatPlayers_Click));
            this.lvSeating = NewListView(tabSeating, 8, 40, 400, 410, "Table", "Seat", "Player");

            // Clock
            TabPage tabClock = NewTab(this.tabControl, "Clock");
            this.lblRound = NewLabel(tabClock, "", 8, 8, 380);
            this.lblRound.Font = new Font(this.Font.FontFamily, 20, FontStyle.Bold);
            this.lblRound.Height = 40;
            this.lblTimeLeft = NewLabel(tabClock, "", 8, 52, 380);
            this.lblTimeLeft.Font = new Font(this.Font.FontFamily, 32, FontStyle.Bold);
            this.lblTimeLeft.Height = 60;
            this.lblBlinds = NewLabel(tabClock, "", 8, 120, 380);
            this.lblBlinds.Font = new Font(this.Font.FontFamily, 14);
            this.lblBlinds.Height = 28;
            this.lblNextBlinds = NewLabel(tabClock, "", 8, 156, 380);
            this.lblNextBreak = NewLabel(tabClock, "", 8, 180, 380);
            NewButton(tabClock, "Start", 8, 216, new EventHandler(this.btnStart_Click));
            NewButton(tabClock, "Next round", 113, 216, new EventHandler(this.btnNextRound_Click));
            NewButton(tabClock, "Pause", 8, 248, new EventHandler(this.btnPause_Click));
            NewButton(tabClock, "Resume", 113, 248, new EventHandler(this.btnResume_Click));
            this.chkPauseAfterRound = new CheckBox();
            this.chkPauseAfterRound.Location = new Point(8, 282);
            this.chkPauseAfterRound.Size = new Size(200, 22);
            this.chkPauseAfterRound.Text = "Pause after round";
            this.chkPauseAfterRound.CheckedChanged += new EventHandler(this.chkPauseAfterRound_CheckedChanged);
            tabClock.Controls.Add(this.chkPauseAfterRound);
            this.lvStandings = NewListView(tabClock, 400, 8, 340, 380, "Player", "Status", "Rank");
            NewButton(tabClock, "Knock out", 400, 396, new EventHandler(this.btnKnockOut_Click));
            NewButton(tabClock, "Undo", 505, 396, new EventHandler(this.btnUndoKnockOut_Click));
            this.lblPlayersLeft = NewLabel(tabClock, "", 400, 430, 300);

            // Payouts
            TabPage tabPayouts = NewTab(this.tabControl, "Payouts");
            this.lblTotalPrize = NewLabel(tabPayouts, "", 8, 8, 300);
            this.lblTotalPrize.Font = new Font(this.Font, FontStyle.Bold);
            NewLabel(tabPayouts, "Percent", 123, 34, 90);
            NewLabel(tabPayouts, "Amount", 230, 34, 90);
            this.numPayouts = new NumericUpDown[10];
            this.lblAmounts = new Label[10];
            for (int i = 0; i < 10; i++) {
                this.numPayouts[i] = NewNumber(tabPayouts, "Place " + (i + 1), 8, 56 + i * 28, 0, 0);
                this.numPayouts[i].Maximum = 100;
                this.numPayouts[i].ValueChanged += new EventHandler(this.numPayout_ValueChanged);
                this.lblAmounts[i] = NewLabel(tabPayouts, "", 230, 59 + i * 28, 90);
            }

            this.ClientSize = new Size(760, 520);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PTD";
        }

        private MenuStrip menuStrip;
        private ToolStripMenuItem mnuFile;
        private TabControl tabControl;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may update controls directly.
        /// </summary>
        private Timer clockTimer;
        private ListView lvPlayers;
        private TextBox txtName;
        private NumericUpDown numBuyIn;
        private NumericUpDown numStartingChips;
        private ListBox lstAvailable;
        private ListBox lstEntered;
        private Label lblEnteredCount;
        private ListView lvBlinds;
        private ComboBox cboBlindType;
        private NumericUpDown numSmallBlind;
        private NumericUpDown numBigBlind;
        private NumericUpDown numMinutes;
        private NumericUpDown numWizardSmallBlind;
        private NumericUpDown numWizardBigBlind;
        private NumericUpDown numWizardIncrease;
        private NumericUpDown numWizardLevels;
        private NumericUpDown numWizardMinutes;
        private NumericUpDown numWizardAnte;
        private NumericUpDown numPlayersPerTable;
        private ListView lvSeating;
        private Label lblRound;
        private Label lblTimeLeft;
        private Label lblBlinds;
        private Label lblNextBlinds;
        private Label lblNextBreak;
        private CheckBox chkPauseAfterRound;
        private ListView lvStandings;
        private Label lblPlayersLeft;
        private Label lblTotalPrize;
        /// <summary>
        /// Index i is place i + 1. Its length of 10 is the count RefreshTournament and
        /// RefreshPayouts loop over.
        /// </summary>
        private NumericUpDown[] numPayouts;
        private Label[] lblAmounts;

        #endregion
    }
}
