/*
 * Saves a Tournament's name, buy-in, starting chips, players, blind schedule and payouts to an XML
 * file, and loads them back into a Tournament. The class keeps one file name, one Tournament and
 * one XmlDocument for its whole life. Save rebuilds the document from the tournament and writes it
 * to the file. Load reads the file and pushes the values back into that same tournament. Every
 * element sits under a single Root element, and each repeated item goes under its own parent:
 * Players, Blinds and Payouts.
 */
using System;
using System.Xml;

namespace PTD.data {
    /// <summary>
    /// Binds one file path to one tournament. Save reads the tournament's values and Load writes
    /// into it, so the tournament object is shared and changed in place.
    /// </summary>
    class XMLTournament {
        #region members

        #region XML stuff

        private const string NODE_ROOT = "Root";

        private const string NODE_NAME = "Name";

        private const string NODE_BUYIN = "Buyin";

        private const string NODE_STARTINGCHIPS = "StartingChips";

        private const string NODE_CURRENTSMALLBLIND = "CurrentSmallBlind";

        private const string NODE_CURRENTBIGBLIND = "CurrentBigBlind";

        private const string NODE_CURRENTROUND = "CurrentRound";

        private const string NODE_PLAYERS = "Players";

        private const string NODE_PLAYER ="Player";

        private const string NODE_USERNAME = "Username";

        private const string NODE_PLAYERTABLE = "PlayerTable";

        private const string NODE_PLAYERSEAT = "PlayerSeat";

        private const string NODE_BLINDS = "Blinds";

        private const string NODE_BLIND = "Blind";

        private const string NODE_BLINDLEVEL = "BlindLevel";

        private const string NODE_BLINDTYPE = "BlindType";

        private const string NODE_BLINDSMALL = "BlindSmall";

        private const string NODE_BLINDBIG = "BlindBig";

        private const string NODE_BLINDDURATION = "BlindDuration";

        private const string NODE_PAYOUTS = "Payouts";

        private const string NODE_PAYOUT = "Payout";

        #endregion

        /// <summary>
        /// Load changes this object directly instead of returning a new one.
        /// </summary>
        private Tournament m_CurrentTournament;

        private String m_FileName;

        /// <summary>
        /// One document is reused across calls. Save clears it first and Load replaces its contents
        /// from the file.
        /// </summary>
        private XmlDocument m_XMLDoc;
        #endregion

        #region constructors

        public XMLTournament(String theFilename, Tournament theTournament) {
            m_FileName = theFilename;

            m_CurrentTournament = theTournament;

            m_XMLDoc = new XmlDocument();

            // With no resolver, the document does not fetch external DTDs or entities that a
            // loaded file refers to.
            m_XMLDoc.XmlResolver = null;
        }

        #endregion

        #region actions

        /// <summary>
        /// Builds the whole tree in memory before writing, so the file is touched only by the final
        /// m_XMLDoc.Save call.
        /// </summary>
        public void Save() {
            //delete all the nodes to ensure a clean doc
            m_XMLDoc.RemoveAll();

            XmlNode rootNode = m_XMLDoc.CreateElement(NODE_ROOT);

            // Everything below hangs off this single root, because an XmlDocument accepts only one
            // document element.
            m_XMLDoc.AppendChild(rootNode);

            XmlNode tourneyNameNode = m_XMLDoc.CreateElement(NODE_NAME);

            tourneyNameNode.InnerText = m_CurrentTournament.Name;

            rootNode.AppendChild(tourneyNameNode);

            XmlNode tourneyBuyinNode = m_XMLDoc.CreateElement(NODE_BUYIN);

            // The float is formatted with the current culture, the same culture that Load's
            // Convert.ToSingle parses with. A value like 12.5 is written with that culture's
            // decimal separator.
            tourneyBuyinNode.InnerText = m_CurrentTournament.BuyIn.ToString();

            rootNode.AppendChild(tourneyBuyinNode);

            XmlNode tourneyChipsNode = m_XMLDoc.CreateElement(NODE_STARTINGCHIPS);

            tourneyChipsNode.InnerText = m_CurrentTournament.StartingChips.ToString();

            rootNode.AppendChild(tourneyChipsNode);


            //the parent of the players
            XmlNode playerRootNode = m_XMLDoc.CreateElement(NODE_PLAYERS);

            rootNode.AppendChild(playerRootNode);
            
            // Writes one Player element per player, in the order the collection yields them. Each
            // holds Username, PlayerTable and PlayerSeat as child elements, not attributes.
            foreach (Player player in m_CurrentTournament.Players) {
                XmlNode playerNode = m_XMLDoc.CreateElement(NODE_PLAYER);
        
                XmlNode playerName = m_XMLDoc.CreateElement(NODE_USERNAME);

                playerName.InnerText = player.UserName;

                playerNode.AppendChild(playerName);

                XmlNode playerTable = m_XMLDoc.CreateElement(NODE_PLAYERTABLE);

                playerTable.InnerText = player.CurrentTable.ToString();

                playerNode.AppendChild(playerTable);

                XmlNode playerSeat = m_XMLDoc.CreateElement(NODE_PLAYERSEAT);

                playerSeat.InnerText = player.CurrentSeat.ToString();

                playerNode.AppendChild(playerSeat);

                playerRootNode.AppendChild(playerNode);
                        
            }

         
            {//save the blind schedule
                XmlNode rootBlindsNode = m_XMLDoc.CreateElement(NODE_BLINDS);

                rootNode.AppendChild(rootBlindsNode);

                foreach (BlindSchedule blind in m_CurrentTournament.BlindSchedules) {
                    XmlNode blindNode = m_XMLDoc.CreateElement(NODE_BLIND);

                    XmlNode blindLevelNode = m_XMLDoc.CreateElement(NODE_BLINDLEVEL);

                    blindLevelNode.InnerText = blind.Level.ToString();

                    blindNode.AppendChild(blindLevelNode);

                    XmlNode blindTypeNode = m_XMLDoc.CreateElement(NODE_BLINDTYPE);

                    // Only two values are written: Round when the type is BlindType.Round, and
                    // Break for anything else. Load maps the text back by the same rule.
                    blindTypeNode.InnerText = blind.Type == BlindType.Round ? "Round" : "Break";

                    blindNode.AppendChild(blindTypeNode);

                    XmlNode blindSmallNode = m_XMLDoc.CreateElement(NODE_BLINDSMALL);

                    blindSmallNode.InnerText = blind.SmallBlind.ToString();

                    blindNode.AppendChild(blindSmallNode);


                    XmlNode blindBigNode = m_XMLDoc.CreateElement(NODE_BLINDBIG);

                    blindBigNode.InnerText = blind.BigBlind.ToString();

                    blindNode.AppendChild(blindBigNode);

                    XmlNode blindDurationNode = m_XMLDoc.CreateElement(NODE_BLINDDURATION);

                    blindDurationNode.InnerText = blind.Duration.ToString();

                    blindNode.AppendChild(blindDurationNode);


                    rootBlindsNode.AppendChild(blindNode);
                }
            }
                //save the payouts
            {
                XmlNode rootPayoutsNode = m_XMLDoc.CreateElement(NODE_PAYOUTS);

                rootNode.AppendChild(rootPayoutsNode);

                // Every payout is written in order, with no limit on how many; Load reads them all
                // back.
                foreach (int i in m_CurrentTournament.Payouts) {
 
                    XmlNode payoutNode = m_XMLDoc.CreateElement(NODE_PAYOUT);
                    
                    payoutNode.InnerText = i.ToString();

                    rootPayoutsNode.AppendChild(payoutNode);
                }

                // The file is written only after all sections are appended. An exception thrown
                // earlier leaves the existing file as it was.
                m_XMLDoc.Save(m_FileName);
            }

        }

        /// <summary>
        /// Reads the file and copies each value it finds into the tournament. A missing element or
        /// child leaves the matching property untouched, and malformed numbers throw from Convert.
        /// </summary>
        public void Load() {
            m_XMLDoc.Load(m_FileName);

            // The XPath "//" searches the whole document, so the first Name element anywhere is
            // used. Username is a different element name and is not matched.
            XmlNode nameNode = m_XMLDoc.SelectSingleNode("//" + NODE_NAME);

            if (nameNode != null) {
                m_CurrentTournament.Name = nameNode.InnerText;
            }
            
            XmlNode buyInNode = m_XMLDoc.SelectSingleNode("//" + NODE_BUYIN);

                if (buyInNode != null ) {
                    // Convert.ToSingle reads the float that Save writes and throws FormatException
                    // on non-numeric text; a missing element just leaves the tournament's current
                    // value in place.
                    m_CurrentTournament.BuyIn = Convert.ToSingle(buyInNode.InnerText) ;
                }

                XmlNode startingNode = m_XMLDoc.SelectSingleNode("//" + NODE_STARTINGCHIPS);

                if (startingNode != null ) {
                    // Convert.ToInt32 throws FormatException on non-numeric text and
                    // OverflowException outside the int range.
                    m_CurrentTournament.StartingChips = Convert.ToInt32(startingNode.InnerText);
                }

                
                // "//Player" matches only elements named exactly Player, not the Players parent,
                // so each player entry is visited once.
                XmlNodeList nodeList = m_XMLDoc.SelectNodes("//" + NODE_PLAYER);

                    for (int i = 0; i < nodeList.Count; i ++) {
                        // A new Player is created for every element. Children missing from that
                        // element keep the Player constructor's defaults.
                        Player player = new Player();

                        XmlNode playerNode = nodeList[i];

                        XmlNode playerName = playerNode.SelectSingleNode(NODE_USERNAME);

                        if ( playerName != null ) {
                            player.UserName = playerName.InnerText;
                        }

                        XmlNode playerTable = playerNode.SelectSingleNode(NODE_PLAYERTABLE);

                        if ( playerTable != null ) {
                            // Table and seat are parsed as 16-bit values. A saved number outside
                            // -32768..32767 throws OverflowException here.
                            player.CurrentTable = Convert.ToInt16(playerTable.InnerText);
                        }

                        XmlNode playerSeat = playerNode.SelectSingleNode(NODE_PLAYERSEAT);

                        if ( playerSeat != null ) {
                            player.CurrentSeat = Convert.ToInt16(playerSeat.InnerText);
                        }

                        // Players are handed to AddPlayer one at a time, in document order.
                        m_CurrentTournament.AddPlayer(player);
                    }                    


                // As with players, "//Blind" does not match the Blinds parent element.
                XmlNodeList blindNodeList = m_XMLDoc.SelectNodes("//" + NODE_BLIND);

                    for (int i = 0; i < blindNodeList.Count; i ++) {
                        BlindSchedule blindSchedule = new BlindSchedule();

                        XmlNode blindNode = blindNodeList[i];

                        XmlNode blindLevel = blindNode.SelectSingleNode(NODE_BLINDLEVEL);

                        if (blindLevel != null ) {
                            blindSchedule.Level = Convert.ToInt16(blindLevel.InnerText);
                        }

                        XmlNode blindType = blindNode.SelectSingleNode(NODE_BLINDTYPE);

                        if (blindType != null ) {
                            // Any text not equal to "Round", such as "Break" or a misspelling,
                            // becomes BlindType.Break.
                            blindSchedule.Type = blindType.InnerText.CompareTo("Round") == 0 ? BlindType.Round : BlindType.Break;
                        }                       

                        XmlNode blindSmall = blindNode.SelectSingleNode(NODE_BLINDSMALL);

                        if ( blindSmall != null ) {
                            blindSchedule.SmallBlind = Convert.ToInt32(blindSmall.InnerText);
                        }

                        XmlNode blindBig = blindNode.SelectSingleNode(NODE_BLINDBIG);

                        if (blindBig != null ) {
                            blindSchedule.BigBlind = Convert.ToInt32(blindBig.InnerText);
                        }

                        XmlNode blindDuration = blindNode.SelectSingleNode(NODE_BLINDDURATION);

                        if (blindDuration != null ) {
                            blindSchedule.Duration = Convert.ToInt32(blindDuration.InnerText);
                        }

                        // Schedules are added in file order, which is the order Save wrote them.
                        m_CurrentTournament.AddBlindSchedule(blindSchedule);
                    }

                    XmlNodeList payoutNodeList = m_XMLDoc.SelectNodes("//" + NODE_PAYOUT);

                    // The array is at least ten long and zero-filled: fewer than ten Payout
                    // elements leave the remaining places at 0, and more than ten are all kept.
                    int[] payouts = new int[Math.Max(10, payoutNodeList.Count)];

                    // Example: three Payout elements holding 50, 30 and 20 fill places 0 to 2 of a
                    // ten-long array, and places 3 to 9 stay 0. Twelve elements give a twelve-long
                    // array.
                    for (int i = 0; i < payoutNodeList.Count; i ++) {
                       
                        XmlNode payoutNode = payoutNodeList[i];

                        if ( payoutNode != null ) {
                            payouts[i] = Convert.ToInt32( payoutNode.InnerText );
                        }
                    }

                    // The whole array replaces the tournament's payouts; the values are not merged
                    // with the old ones.
                    m_CurrentTournament.Payouts = payouts;

        }
        #endregion
    }
}
