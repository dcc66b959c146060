namespace SelmeLor
{
    /// <summary>
    /// Radio band type info.
    /// </summary>
    public class RadioType
    {
        // Boolean references to each separate radio type.
        private bool m_VHF;
        private bool m_UHF;
        private bool m_UHF2;
        private bool m_EXtended_UHF;
        private bool m_7bx800;
        private bool m_8bx900;
        private bool m_900;

        /// <summary>
        /// Gets or sets radio type is VHF.
        /// </summary>
        public bool VHF { get => m_VHF; set => m_VHF = value; }
        /// <summary>
        /// Gets or sets radio type is UHF.
        /// </summary>
        public bool UHF { get => m_UHF; set => m_UHF = value; }
        /// <summary>
        /// Gets or sets radio type is UHF2.
        /// </summary>
        public bool UHF2 { get => m_UHF2; set => m_UHF2 = value; }
        /// <summary>
        /// Gets or sets radio type is extended UHF.
        /// </summary>
        public bool Extended_UHF { get => m_EXtended_UHF; set => m_EXtended_UHF = value; }
        /// <summary>
        /// Gets or sets radio type is 7/800.
        /// </summary>
        public bool seven_by_eightHundred { get => m_7bx800; set => m_7bx800 = value; }
        /// <summary>
        /// Gets or sets radio type is 8/900.
        /// </summary>
        public bool eight_by_nineHundred { get => m_8bx900; set => m_8bx900 = value; }
        /// <summary>
        /// Gets or sets radio type is 900.
        /// </summary>
        public bool nineHundred { get => m_900; set => m_900 = value; }
    }
}
