/*
 * Holds one channel's number, names and conventional personality for XML serialization and data
 * binding. The plain properties are serialized as they stand and raise no change notice. The two
 * _UI names are left out of the XML. They raise PropertyChanged only when the value they receive
 * differs from the one they hold.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelmeLor
{
    /// <summary>
    /// One channel of a zone: its number, names and conventional personality.
    /// </summary>
    public class Channel : INotifyPropertyChanged
    {
        #region Variables

        private ushort _channelNumber;
        private string _channelName;
        private string _topChName;
        private string _channelName_UI;
        private string _topChName_UI;
        /// <summary>
        /// Starts as a new personality, so a newly constructed channel already has one before any
        /// is assigned.
        /// </summary>
        private ConventionalPersonality _conventionalPersonality = new ConventionalPersonality();

        #endregion

        #region Properties

        public ushort channelNumber { get => _channelNumber; set => _channelNumber = value; }
        public string channelName { get => _channelName; set => _channelName = value; }
        public string topChName { get => _topChName; set => _topChName = value; }
        public ConventionalPersonality Conventional_Personality { get => _conventionalPersonality; set => _conventionalPersonality = value; }

        /// <summary>
        /// Kept out of the XML file, which stores channelName instead; setting the same string
        /// again raises no PropertyChanged.
        /// </summary>
        [XmlIgnore]
        public string channelName_UI
        {
            get { return _channelName_UI; }
            set
            {
                if (_channelName_UI != value)
                {
                    _channelName_UI = value;
                    OnPropertyChanged("channelName_UI");
                }
            }
        }

        [XmlIgnore]
        public string topChName_UI
        {
            get { return _topChName_UI; }
            set
            {
                if (_topChName_UI != value)
                {
                    _topChName_UI = value;
                    OnPropertyChanged("topChName_UI");
                }
            }
        }

        #endregion

        #region OnPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
