using System;
using CommonError.CommsErrors;
using SpecialFeatures.CommonInterface;


namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to hold info from radio reply for Clone MPL Block Info
    /// </summary>
    public class MplBlockInfoData : CloneInfoDataBase
    {
        /// <summary>
        ///     MPL Alias character encoding value. Is it ASCII-1byte or UTF-8 in 2bytes
        /// </summary>
        private int mplAliasCharEncoding;

        /// <summary>
        ///     MPL alias size
        /// </summary>
        private int mplAliasSize;

        /// <summary>
        ///     0 if not on a preset, value from 0 - 8 if on a preset
        /// </summary>
        private int mplPresetIndex;

        /// <summary>
        ///     total number of mpl records; =1 means only 1 selected
        /// </summary>
        private ushort numberOfMplEntries;

        /// <summary>
        ///     size of data for this mpl entry - indicates how to break
        ///     up the bytes of the mpl data
        /// </summary>
        private ushort mplDataStructureSize;

        /// <summary>
        ///     MPL Data
        /// </summary>
        private MplData[] mplDataArray = new MplData[0];

        public int MplAliasCharEncoding { get => mplAliasCharEncoding; set => mplAliasCharEncoding = value; }
        public int MplAliasSize { get => mplAliasSize; set => mplAliasSize = value; }
        public int MplPresetIndex { get => mplPresetIndex; set => mplPresetIndex = value; }
        public int NumberOfMplEntries { get => numberOfMplEntries; set => numberOfMplEntries = (ushort)value; }
        public int MplDataStructureSize { get => mplDataStructureSize; set => mplDataStructureSize = (ushort)value; }
        public MplData[] MplDataArray { get => mplDataArray; set => mplDataArray = value; }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="ZoneInfoAtClonableIndexReply">MPL Block Info data from reply</param>
        public MplBlockInfoData(Byte[] ZoneInfoAtClonableIndexReply)
        {
            MapClonableZonesRadioDataToFields(ZoneInfoAtClonableIndexReply);
        }

        public MplBlockInfoData()
        {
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
        ///     Parse the MPL Block Info reply and map it to the class fields
        /// </summary>
        public override void MapClonableZonesRadioDataToFields(Byte[] mplBlockInfoReply)
        {
            try
            {
                for (int i = 0; i < mplBlockInfoReply.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            mplAliasCharEncoding = Convert.ToInt16(mplBlockInfoReply[i]);
                            break;
                        case 1:
                            mplAliasSize = Convert.ToInt16(mplBlockInfoReply[i]);
                            break;
                        case 2:
                            mplPresetIndex = (ushort)Convert.ToInt16((mplBlockInfoReply[i] << 8) + mplBlockInfoReply[++i]);
                            break;
                        case 4:
                            numberOfMplEntries =
                                (ushort)Convert.ToInt16((mplBlockInfoReply[i] << 8) + mplBlockInfoReply[++i]);
                            break;
                        case 6:
                            mplDataStructureSize =
                                (ushort)Convert.ToInt16((mplBlockInfoReply[i] << 8) + mplBlockInfoReply[++i]);
                            break;
                        case 8:
                            // Load the reply data that has mpl data in it into a byte array from zero
                            mplDataArray = new MplData[numberOfMplEntries];

                            int loop = 0;
                            Byte[] mplDataBytes = new byte[mplBlockInfoReply.Length - i];
                            Buffer.BlockCopy(mplBlockInfoReply, i, mplDataBytes, 0, mplDataBytes.Length);

                            //Check that the array size is a multiple of the mpl data structure size
                            if ((mplDataBytes.Length / mplDataStructureSize) != numberOfMplEntries)
                                throw new CommonCommunicationsException("Error unpacking MPL records data: Incorrect MPL data size.");

                            // Map the set of bytes to the various mpl reply structures
                            for (int j = 0; j < numberOfMplEntries; j++)
                            {
                                if (numberOfMplEntries == 1)
                                    mplDataArray[j] = new MplData(mplDataBytes, mplAliasSize, mplAliasCharEncoding);                                
                                else
                                {
                                    // split the array
                                    Byte[] tempArray = new byte[mplDataStructureSize];
                                    Buffer.BlockCopy(mplDataBytes, loop, tempArray, 0, tempArray.Length);
                                    mplDataArray[j] = new MplData(tempArray, mplAliasSize, mplAliasCharEncoding);
                                    loop = loop + mplDataStructureSize;
                                }
                            }
                            i = i + loop;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException("Error unpacking MPL Info." + e.Message);
            }
        }
    }
}
