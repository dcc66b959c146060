namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to report Zone Protected Status
    /// </summary>
    public class ZoneQueryInfo
    {
        /// <summary>
        ///     Clonable zone number
        /// </summary>
        private int clonableZoneNumber;

        /// <summary>
        ///     Protected status of the clonable zone; 0 not protected; 1 = protected
        /// </summary>
        private int zoneProtectedStatus;

        /// <summary>
        ///     Number of channels in this zone
        /// </summary>
        private int numChannels;

        /// <summary>
        ///     Name of the zone
        /// </summary>
        private string zoneName;

        public int ClonableZoneNumber { get => clonableZoneNumber; set => clonableZoneNumber = value; }
        public int ZoneProtectedStatus { get => zoneProtectedStatus; set => zoneProtectedStatus = value; }
        public int NumChannels { get => numChannels; set => numChannels = value; }
        public string ZoneName { get => zoneName; set => zoneName = value; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public ZoneQueryInfo(int clonableZoneNum, int zoneProtectStatus, int numChanls, string znName)
        {
            clonableZoneNumber = clonableZoneNum;
            zoneProtectedStatus = zoneProtectStatus;
            numChannels = numChanls;
            zoneName = znName;
        }
    }
}
