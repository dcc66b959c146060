using System;
using SpecialFeatures.CommonInterface;


namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to hold info from radio reply for Clone Zone exist query
    /// </summary>
    public class QueryClonnableZonesExistReplyData : CloneInfoDataBase
    {
        /// <summary>
        ///     Device clone capability version
        /// </summary>
        private int deviceCloneVersion;

        /// <summary>
        ///     Check if the zones are ready for clone
        /// </summary>
        private int cloneZoneStatus;

        /// <summary>
        ///     Number of clonable zones in the radio
        /// </summary>
        private ushort numberOfClonableZones;

        /// <summary>
        ///     Frequency radio type
        /// </summary>
        private int frequencyType;

        /// <summary>
        ///     Max limit in front display for zone alias text size
        /// </summary>
        private int zoneTextSizeFront;

        /// <summary>
        ///     Max limit in front display for channel alias text size
        /// </summary>
        private int channelTextSizeFront;

        /// <summary>
        ///     Max limit in top display for zone alias text size
        /// </summary>
        private int zoneTextSizeTop;

        /// <summary>
        ///     Max limit in top display for channel alias text size
        /// </summary>
        private int channelTextSizeTop;

        /// <summary>
        ///     0 = not FCC mandated BW;
        ///     1 = FCC mandated BW; FCC mandated BW radios do not allow channels to be cloned cross zone
        /// </summary>
        private int fccMandatedBandwidth;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool uhfr1Ext;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool eightNineHundred;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool nineHundred;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool sevenEightHundred;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool uhfr2;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool uhfr1;

        /// <summary>
        ///     Supported Frequency
        /// </summary>
        private bool vhf;

        public int DeviceCloneVersion { get => deviceCloneVersion; }
        public int CloneZoneStatus { get => cloneZoneStatus; }
        public ushort NumberOfClonableZones { get => numberOfClonableZones; }
        public int FrequencyType { get => frequencyType; }
        public int ZoneTextSizeFront { get => zoneTextSizeFront; }
        public int ChannelTextSizeFront { get => channelTextSizeFront; }
        public int ZoneTextSizeTop { get => zoneTextSizeTop; }
        public int ChannelTextSizeTop { get => channelTextSizeTop; }
        public int FccMandatedBandwidth { get => fccMandatedBandwidth; }
        public bool UhfR1Ext { get => uhfr1Ext; }
        public bool EightNineHundred { get => eightNineHundred; }
        public bool NineHundred { get => nineHundred; }
        public bool SevenEightHundred { get => sevenEightHundred; }
        public bool UhfR2 { get => uhfr2; }
        public bool UhfR1 { get => uhfr1; }
        public bool Vhf { get => vhf; }
        public bool HasClonableZones { get => cloneZoneStatus == 1; }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="queryClonableZonesExistReply"> Clone query data from reply</param>
        /// <param name="devCloneVer"> Device clone capability version</param>
        public QueryClonnableZonesExistReplyData(Byte[] queryClonableZonesExistReply, int devCloneVer)
        {
            deviceCloneVersion = devCloneVer;
            MapClonableZonesRadioDataToFields(queryClonableZonesExistReply);
        }

        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        public override byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz,
            int chanAliasEncodeType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///     Parse the queryCloneZonesExist reply and map it to the class fields
        /// </summary>
        public override void MapClonableZonesRadioDataToFields(Byte[] queryCloneZonesExistReply)
        {
            try
            {
                for (int i = 0; i < queryCloneZonesExistReply.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            cloneZoneStatus = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                        case 1:
                            numberOfClonableZones =
                                (ushort)((queryCloneZonesExistReply[i] << 8) + queryCloneZonesExistReply[++i]);
                            break;
                        case 3:
                            frequencyType = queryCloneZonesExistReply[i];
                            break;
                        case 4:
                            for (int j = 0; j < 8; j++)
                            {
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            vhf = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 1:
                                            uhfr1 = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 2:
                                            uhfr2 = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 3:
                                            sevenEightHundred = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 4:
                                            nineHundred = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 5:
                                            eightNineHundred = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                        case 6:
                                            uhfr1Ext = ((queryCloneZonesExistReply[i] >> j) & 1) != 0;
                                            break;
                                    }
                                }
                            }

                            break;
                        case 5:
                            zoneTextSizeFront = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                        case 6:
                            channelTextSizeFront = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                        case 7:
                            zoneTextSizeTop = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                        case 8:
                            channelTextSizeTop = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                        case 9:
                            fccMandatedBandwidth = Convert.ToInt16(queryCloneZonesExistReply[i]);
                            break;
                    }

                    if (cloneZoneStatus == 0)
                        break;
                }
            }
            catch (Exception)
            {
                throw new CommonError.CommsErrors.CommonCommunicationsException("Error unpacking clonable zone info.");
            }
        }
    }
}
