/*
 * Keeps Player records in memory, keyed and ordered by user name, and stores them in an XML file.
 * The constructor either loads that file or builds an empty Root/Players skeleton. AddPlayer and
 * DeletePlayer change only the in-memory list, and nothing reaches disk until Save runs. Save
 * rebuilds the whole document from the list and overwrites the file. GetPlayers hands out the live
 * list, so a caller's edits to it are also written by the next Save.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace PTD.data
{
    /// <summary>
    /// Represents all the players in the local database
    /// </summary>
    public class XMLPlayers
    {
        private const string NODE_ROOT          = "Root";
        private const string NODE_PLAYERS       = "Players";
        private const string NODE_PLAYER        = "Player";
        private const string NODE_USERNAME      = "Username";
        private const string NODE_FIRSTNAME     = "Firstname";
        private const string NODE_LASTNAME      = "Lastname";
        private const string NODE_ADDRESS       = "Address";
        private const string NODE_CITY          = "City";
        private const string NODE_STATE         = "State";
        private const string NODE_ZIPCODE       = "Zipcode";
        private const string NODE_HOMEPHONE     = "Homephone";
        private const string NODE_MOBILEPHONE   = "Mobilephone";
        
        private XmlDocument m_XMLDoc;
        /// <summary>
        /// Keys must be unique and non-null, and Add throws on a duplicate user name. Iteration
        /// follows the default string comparer's order, which is the order Save writes players in.
        /// </summary>
        private SortedList<string, Player> m_Players; // SortedList Key (Player.UserName;Player)
        /// <summary>
        /// This is a relative path, so both the existence check and the load and save resolve
        /// against the process's current working directory.
        /// </summary>
        private string m_FileName = "players.xml";

        /// <summary>
        /// Initializes a new instance of the XMLPlayers class.
        /// </summary>
        public XMLPlayers()
        {
            m_XMLDoc = new XmlDocument();
            // With no resolver, Load does not fetch DTDs or other external resources referenced by
            // the file.
            m_XMLDoc.XmlResolver = null;
            m_Players = new SortedList<string, Player>();

            // A missing file is not created here. The skeleton stays in memory until Save writes
            // it.
            if (File.Exists(m_FileName))
            {
                Load();
            }
            else
            {
                XmlNode nodeRoot = m_XMLDoc.CreateElement(NODE_ROOT);
                m_XMLDoc.AppendChild(nodeRoot);

                XmlNode nodePlayers = m_XMLDoc.CreateElement(NODE_PLAYERS);
                nodeRoot.AppendChild(nodePlayers);
            }
        }

        /// <summary>
        /// Load the Players to memory
        /// </summary>
        private void Load()
        {
            // Load xml file
            m_XMLDoc.Load(m_FileName);

            // Select all Player nodes
            XmlNodeList listPlayers = m_XMLDoc.SelectNodes("//" + NODE_PLAYER);

            // Loop through all Player nodes
            for (int x = 0; x < listPlayers.Count; x++)
            {
                // A fresh Player is built for each node, and only the child elements found below
                // overwrite its properties.
                Player thePlayer = new Player();

                // Selected Player node
                XmlNode nodePlayer = listPlayers[x];

                // USERNAME
                XmlNode nodeUsername = nodePlayer.SelectSingleNode(NODE_USERNAME);
                // When a child element is absent, its property is left at whatever value the new
                // Player already holds, and no error is raised.
                if (nodeUsername != null)
                {
                    thePlayer.UserName = nodeUsername.InnerText;
                }

                // FIRSTNAME
                XmlNode nodeFirstname = nodePlayer.SelectSingleNode(NODE_FIRSTNAME);
                if (nodeFirstname != null)
                {
                    thePlayer.Firstname = nodeFirstname.InnerText;
                }

                // LASTNAME
                XmlNode nodeLastname = nodePlayer.SelectSingleNode(NODE_LASTNAME);
                if (nodeLastname != null)
                {
                    thePlayer.Lastname = nodeLastname.InnerText;
                }

                // ADDRESS
                XmlNode nodeAddress = nodePlayer.SelectSingleNode(NODE_ADDRESS);
                if (nodeAddress != null)
                {
                    thePlayer.Address = nodeAddress.InnerText;
                }

                // CITY
                XmlNode nodeCity = nodePlayer.SelectSingleNode(NODE_CITY);
                if (nodeCity != null)
                {
                    thePlayer.City = nodeCity.InnerText;
                }

                // STATE
                XmlNode nodeState = nodePlayer.SelectSingleNode(NODE_STATE);
                if (nodeState != null)
                {
                    thePlayer.State = nodeState.InnerText;
                }

                // ZIPCODE
                XmlNode nodeZipcode = nodePlayer.SelectSingleNode(NODE_ZIPCODE);
                if (nodeZipcode != null)
                {
                    thePlayer.Zipcode = nodeZipcode.InnerText;
                }

                // HOMEPHONE
                XmlNode nodeHomePhone = nodePlayer.SelectSingleNode(NODE_HOMEPHONE);
                if (nodeHomePhone != null)
                {
                    thePlayer.HomePhone = nodeHomePhone.InnerText;
                }

                // MOBILEPHONE
                XmlNode nodeMobilePhone = nodePlayer.SelectSingleNode(NODE_MOBILEPHONE);
                if (nodeMobilePhone != null)
                {
                    thePlayer.MobilePhone = nodeMobilePhone.InnerText;
                }

                //Put the new Player onto the SortedList if the UserName isnt blank
                if (!string.IsNullOrEmpty(thePlayer.UserName))
                {
                    // A Player with an empty or missing user name is dropped here, so the next
                    // Save erases it from the file. Two nodes with the same user name make Add
                    // throw, which aborts the constructor.
                    m_Players.Add(thePlayer.UserName, thePlayer);
                }
            }
        }

        /// <summary>
        /// Return the SortedList containing all the Players
        /// </summary>
        /// <returns>Sorted list containing all Players</returns>
        public SortedList<string, Player> GetPlayers()
        {
            // Returns the same list instance held by this object, not a copy.
            return m_Players;
        }

        /// <summary>
        /// Throws if another Player already uses this user name. An empty user name is accepted
        /// here, but Load drops such players, so one saved with it vanishes on the next load.
        /// </summary>
        public void AddPlayer(Player thePlayer)
        {
            // The key is taken from UserName at the time of the call. Renaming the Player
            // afterwards leaves it stored under its old key.
            m_Players.Add(thePlayer.UserName, thePlayer);
        }

        /// <summary>
        /// Removes whichever entry has this user name, even if it is a different Player object.
        /// Nothing happens if the name is absent.
        /// </summary>
        public void DeletePlayer(Player thePlayer)
        {
            m_Players.Remove(thePlayer.UserName);
        }

        /// <summary>
        /// Saves the Players SortedList to the local xml database
        /// </summary>
        public void Save()
        {
            // Clears the entire document, including any nodes Load read that are not rebuilt
            // below. The file ends up holding exactly the current list.
            m_XMLDoc.RemoveAll();

            // Root node
            XmlNode nodeRoot = m_XMLDoc.CreateElement(NODE_ROOT);
            m_XMLDoc.AppendChild(nodeRoot);

            //Players node
            XmlNode nodePlayers = m_XMLDoc.CreateElement(NODE_PLAYERS);
            nodeRoot.AppendChild(nodePlayers);

            //Iterate through the SortedList
            foreach (KeyValuePair<string, Player> pair in m_Players)
            {
                // Every field is written even when empty, so each saved Player has all nine child
                // elements.
                Player thePlayer = pair.Value;

                // Each Player element is filled before it is appended. Appending in the loop's
                // order writes players sorted by user name.
                XmlNode nodePlayer = m_XMLDoc.CreateElement(NODE_PLAYER);

                // USERNAME
                XmlNode nodeUsername = m_XMLDoc.CreateElement(NODE_USERNAME);
                nodeUsername.InnerText = thePlayer.UserName;
                nodePlayer.AppendChild(nodeUsername);

                // FIRSTNAME
                XmlNode nodeFirstname = m_XMLDoc.CreateElement(NODE_FIRSTNAME);
                nodeFirstname.InnerText = thePlayer.Firstname;
                nodePlayer.AppendChild(nodeFirstname);

                // LASTNAME
                XmlNode nodeLastname = m_XMLDoc.CreateElement(NODE_LASTNAME);
                nodeLastname.InnerText = thePlayer.Lastname;
                nodePlayer.AppendChild(nodeLastname);

                // ADDRESS
                XmlNode nodeAddress = m_XMLDoc.CreateElement(NODE_ADDRESS);
                nodeAddress.InnerText = thePlayer.Address;
                nodePlayer.AppendChild(nodeAddress);

                // CITY
                XmlNode nodeCity = m_XMLDoc.CreateElement(NODE_CITY);
                nodeCity.InnerText = thePlayer.City;
                nodePlayer.AppendChild(nodeCity);

                // STATE
                XmlNode nodeState = m_XMLDoc.CreateElement(NODE_STATE);
                nodeState.InnerText = thePlayer.State;
                nodePlayer.AppendChild(nodeState);

                // ZIPCODE
                XmlNode nodeZipcode = m_XMLDoc.CreateElement(NODE_ZIPCODE);
                nodeZipcode.InnerText = thePlayer.Zipcode;
                nodePlayer.AppendChild(nodeZipcode);

                // HOMEPHONE
                XmlNode nodeHomePhone = m_XMLDoc.CreateElement(NODE_HOMEPHONE);
                nodeHomePhone.InnerText = thePlayer.HomePhone;
                nodePlayer.AppendChild(nodeHomePhone);

                // MOBILEPHONE
                XmlNode nodeMobilePhone = m_XMLDoc.CreateElement(NODE_MOBILEPHONE);
                nodeMobilePhone.InnerText = thePlayer.MobilePhone;
                // The nine child elements are written in this fixed order, and Load finds each by
                // name rather than by position.
                nodePlayer.AppendChild(nodeMobilePhone);

                //Append this Player to the Players node
                nodePlayers.AppendChild(nodePlayer);

            } // end foreach

            //Save to file
            m_XMLDoc.Save(m_FileName);
        }
    }
}
