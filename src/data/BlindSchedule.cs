using System;

namespace PTD.data {
    public enum BlindType {
        Round,
        Break
    }

    /// <summary>
    /// One entry of a tournament's blind schedule: a round or a break, with its level in its own
    /// sequence, its blinds and ante, its length in minutes and the time it started.
    /// </summary>
    public class BlindSchedule {
        private BlindType m_Type;
        public BlindType Type {
            get { return m_Type; }
            set { m_Type = value; }
        }

        private int m_Level;
        public int Level {
            get { return m_Level; }
            set { m_Level = value; }
        }

        private int m_SmallBlind;
        public int SmallBlind {
            get { return m_SmallBlind; }
            set { m_SmallBlind = value; }
        }

        private int m_BigBlind;
        public int BigBlind {
            get { return m_BigBlind; }
            set { m_BigBlind = value; }
        }

        private int m_Duration;
        public int Duration {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        private int m_Ante;
        public int Ante {
            get { return m_Ante; }
            set { m_Ante = value; }
        }

        private DateTime m_StartTime;
        public DateTime StartTime {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
    }
}
