/*
 * Holds eight integer settings for a blind and ante schedule as plain get/set properties, with no
 * validation or derived values. Any int is stored as given, including zero or negatives, and every
 * setting is zero until it is set.
 */
namespace PTD.data
{
    /// <summary>
    /// Has no access modifier, so the class is internal and visible only inside its own assembly.
    /// </summary>
    class BlindWizard
    {
        private int m_SmallBlind;
        private int m_BigBlind;
        private int m_IncreaseBlindsBy;
        private int m_NumberOfLevels;
        private int m_MinutesPerLevel;
        private int m_Antes;
        private int m_IncreaseAntesBy;
        private int m_AntesStartAtLevel;

        public int SmallBlind
        {
            get { return m_SmallBlind; }
            set { m_SmallBlind = value; }
        }

        public int BigBlind
        {
            get { return m_BigBlind; }
            set { m_BigBlind = value; }
        }

        public int IncreaseBlindsBy
        {
            get { return m_IncreaseBlindsBy; }
            set { m_IncreaseBlindsBy = value; }
        }

        public int NumberOfLevels
        {
            get { return m_NumberOfLevels; }
            set { m_NumberOfLevels = value; }
        }

        public int MinutesPerLevel
        {
            get { return m_MinutesPerLevel; }
            set { m_MinutesPerLevel = value; }
        }

        public int Antes
        {
            get { return m_Antes; }
            set { m_Antes = value; }
        }

        public int IncreaseAntesBy
        {
            get { return m_IncreaseAntesBy; }
            set { m_IncreaseAntesBy = value; }
        }

        public int AntesStartAtLevel
        {
            get { return m_AntesStartAtLevel; }
            set { m_AntesStartAtLevel = value; }
        }
    }
}
