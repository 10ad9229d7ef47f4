/*
 * These tests check two things. The first is that XMLPlayers keeps players in players.xml in the
 * current directory and that a fresh instance reads them back. The second is that a debug line
 * sent through AppManager, once log4net is set up from PTD.config, shows up in PTD.log next to the
 * test binaries.
 */
using System;
using System.IO;
using log4net.Config;
using PTD.data;
using PTD.util;
using Xunit;

namespace PTD.Tests {
    public class PlayerDatabaseTests {
        [Fact]
        public void PlayersAreKeptInPlayersXmlAndReadBack() {
            // Each run gets its own empty folder and works inside it, because the assertions
            // expect players.xml to be created in the current directory.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string before = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try {
                XMLPlayers players = new XMLPlayers();
                Player ann = new Player();
                ann.UserName = "ann";
                ann.Lastname = "Lee";
                ann.MobilePhone = "555-1";
                players.AddPlayer(ann);
                Player bob = new Player();
                bob.UserName = "bob";
                players.AddPlayer(bob);
                Player again = new Player();
                again.UserName = "ann";
                // The duplicate is refused by UserName alone, even though it is a separate object
                // whose other fields differ.
                Assert.Throws<ArgumentException>(() => players.AddPlayer(again));
                players.DeletePlayer(bob);
                players.Save();

                // A new XMLPlayers has to load from disk, so this proves Save wrote the file. Only
                // ann should be there, because bob was deleted before saving.
                Player read = Assert.Single(new XMLPlayers().GetPlayers()).Value;
                Assert.Equal("ann", read.UserName);
                Assert.Equal("Lee", read.Lastname);
                Assert.Equal("555-1", read.MobilePhone);
                Assert.True(File.Exists(Path.Combine(folder, "players.xml")));
            }
            finally {
                // The old directory is restored before the folder is removed, so later tests don't
                // run inside a deleted directory.
                Directory.SetCurrentDirectory(before);
                Directory.Delete(folder, true);
            }
        }
    }

    public class DebugLogTests {
        [Fact]
        public void DebugLinesReachTheConfiguredLogFile() {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PTD.config");
            XmlConfigurator.Configure(new FileInfo(config));
            string marker = Guid.NewGuid().ToString();
            AppManager.GetAppManager().Debug(" " + marker);

            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PTD.log");
            // FileShare.ReadWrite lets the log be read while the logger may still have it open for
            // writing.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
                string line = Array.Find(reader.ReadToEnd().Split('\n'), l => l.Contains(marker));
                Assert.NotNull(line);
                // The GUID marker holds no year, so finding the current year shows the logged line
                // carries a timestamp added by the logging setup.
                Assert.Contains(DateTime.Now.Year.ToString(), line);
            }
        }
    }
}
