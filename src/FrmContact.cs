/*
 * A modal dialog that adds a player to an XMLPlayers database or edits one, using nine labelled
 * text boxes. The constructor fills the boxes from the given player when editing. btnOK_Click
 * checks the username, copies the boxes back into a Player, re-adds it and saves the database. It
 * then sets DialogResult to OK, which closes the dialog and tells the caller to refresh its lists.
 * Cancel closes the dialog without touching the database.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PTD.data;
using PTD.util;

namespace PTD {
    /// <summary>
    /// Adds a player to the player database, or edits one. OK refuses a blank or taken username;
    /// otherwise it writes the player into the database and saves it.
    /// </summary>
    public class FrmContact : Form {
        /// <summary>
        /// Shared with the caller, so an add or edit lands in the caller's database object as well
        /// as on disk.
        /// </summary>
        private XMLPlayers m_Players;
        /// <summary>
        /// Null in add mode. In edit mode this same object is changed in place, so any list still
        /// holding it sees the new values.
        /// </summary>
        private Player m_Player;

        /// <summary>
        /// thePlayer is null to add a new player.
        /// </summary>
        public FrmContact(XMLPlayers thePlayers, Player thePlayer) {
            m_Players = thePlayers;
            m_Player = thePlayer;
            // Must come before the assignments below, because it creates the text boxes and
            // buttons they write to.
            InitializeComponent();

            AppManager appManager = AppManager.GetAppManager();
            if (thePlayer == null) {
                this.Text = appManager.GetString("TITLE_CONTACTLIST_ADD");
                this.btnOK.Text = appManager.GetString("STR_ADD");
            }
            else {
                this.Text = appManager.GetString("TITLE_CONTACTLIST_EDIT");
                this.btnOK.Text = appManager.GetString("STR_SAVE");
                txtUserName.Text = thePlayer.UserName;
                txtFirstname.Text = thePlayer.Firstname;
                txtLastname.Text = thePlayer.Lastname;
                txtAddress.Text = thePlayer.Address;
                txtCity.Text = thePlayer.City;
                txtState.Text = thePlayer.State;
                txtZipcode.Text = thePlayer.Zipcode;
                txtHomePhone.Text = thePlayer.HomePhone;
                txtMobilePhone.Text = thePlayer.MobilePhone;
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Only the username is trimmed; the other fields are stored as typed. "  bob " becomes
            // "bob", and an all-space entry trims to length 0 and is refused.
            string userName = txtUserName.Text.Trim();
            if (userName.Length == 0) {
                MessageBox.Show(this, "Please enter a username.", this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The taken-name test is skipped when an edit keeps the same username, so a player
            // never collides with itself. Renaming "bob" to "ann" while "ann" exists is refused.
            if ((m_Player == null || m_Player.UserName != userName) &&
                m_Players.GetPlayers().ContainsKey(userName)) {
                MessageBox.Show(this, "The username " + userName + " is already in the database.",
                                this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The database is keyed by username, so an edited player is taken out and put back.
            Player player = m_Player;
            if (player == null) {
                player = new Player();
            }
            else {
                // Removed while the player still carries its old username, before any field below
                // changes.
                m_Players.DeletePlayer(player);
            }
            player.UserName = userName;
            player.Firstname = txtFirstname.Text;
            player.Lastname = txtLastname.Text;
            player.Address = txtAddress.Text;
            player.City = txtCity.Text;
            player.State = txtState.Text;
            player.Zipcode = txtZipcode.Text;
            player.HomePhone = txtHomePhone.Text;
            player.MobilePhone = txtMobilePhone.Text;
            m_Players.AddPlayer(player);
            m_Players.Save();

            // Closes the modal dialog and makes ShowDialog return OK, which FrmLite checks before
            // refreshing.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds one label and text box pair per row, 28 pixels apart, with the label 3 pixels
        /// lower than the box. For row 2 the label is at y 71 and the box at y 68.
        /// </summary>
        private TextBox NewField(string theLabel, int theRow) {
            Label label = new Label();
            label.Location = new Point(12, 15 + theRow * 28);
            label.Size = new Size(90, 20);
            label.Text = theLabel;
            this.Controls.Add(label);

            TextBox textBox = new TextBox();
            textBox.Location = new Point(105, 12 + theRow * 28);
            textBox.Size = new Size(220, 20);
            this.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Rows 0 to 8 end with a box at y 236, above the buttons at 270. Enter triggers OK and Esc
        /// triggers Cancel. The OK button's caption comes from the constructor.
        /// </summary>
        private void InitializeComponent() {
            this.txtUserName = NewField("Username", 0);
            this.txtFirstname = NewField("First name", 1);
            this.txtLastname = NewField("Last name", 2);
            this.txtAddress = NewField("Address", 3);
            this.txtCity = NewField("City", 4);
            this.txtState = NewField("State", 5);
            this.txtZipcode = NewField("Zip code", 6);
            this.txtHomePhone = NewField("Home phone", 7);
            this.txtMobilePhone = NewField("Mobile phone", 8);

            this.btnOK = new Button();
            this.btnOK.Location = new Point(169, 270);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel = new Button();
            this.btnCancel.Location = new Point(250, 270);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 307);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private TextBox txtUserName;
        private TextBox txtFirstname;
        private TextBox txtLastname;
        private TextBox txtAddress;
        private TextBox txtCity;
        private TextBox txtState;
        private TextBox txtZipcode;
        private TextBox txtHomePhone;
        private TextBox txtMobilePhone;
        private Button btnOK;
        private Button btnCancel;
    }
}
