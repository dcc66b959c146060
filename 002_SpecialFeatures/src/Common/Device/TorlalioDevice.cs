using CommonError.CommsErrors;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common.Device
{
    /// <summary>
    /// This class implements the ITorlalioDevice Interface specifically for TorlalioTrbo devices.
    /// It manages the COM Port connection to the target device.
    /// </summary>
    public class TorlalioDevice : ITorlalioDevice, IDisposable
    {
        #region private data

        private bool m_disposed = false;
        public virtual bool Active { get; set; } = true;
        private DeviceInfo devInfo;
        private UInt16 numSyncExtDataInResp = 0;
        private UInt16 syncExtDataInResp = 0;
        private ISequenceManager sequenceMgr;
        private ICommsHandler commsHandler;

        #endregion

        #region Public Accessors

        public DeviceInfo DeviceInfo
        {
            get { return this.devInfo; }
            set { this.devInfo = value; }
        }

        #endregion

        #region Constructors
        public TorlalioDevice(ISequenceManager squencer, ICommsHandler commPipe, DeviceInfo devInfo)
        {
            this.commsHandler = commPipe;
            this.sequenceMgr = squencer;
            this.devInfo = devInfo;
        }

        ~TorlalioDevice()
        {
            Dispose(false);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Close session and the port associated with this ITorlalioDevice
        /// </summary>
        /// <param name="dispose">Flag indicating unmanagaged resources must be disposed.</param>
        public virtual void CloseSession(bool dispose)
        {
            try
            {
                commsHandler.ClosePort();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to close port" + ex.Message);
            }
        }

        /// <summary>
        /// Quer the target radio to read and return information about its clonable zones.
        /// </summary>
        /// <param name="numClonableZones"> Number of clonable zones to query.</param>
        public QueryCloneInfoReplyData QueryClonableZonesInfo(UInt16 numClonableZones)
        {
            byte[] queryCloneReply = null;

            try
            {
                UInt16 clonableZoneStartIndex = 1;
                UInt16 clonableZoneEndIndex = numClonableZones;

                byte[] queryCloneResult = this.sequenceMgr.QueryClonableZonesInformation(clonableZoneStartIndex, clonableZoneEndIndex);   // first byte is the status
                queryCloneReply = new byte[queryCloneResult.Length - 1];
                Buffer.BlockCopy(queryCloneResult, 1, queryCloneReply, 0, queryCloneReply.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }

            return new QueryCloneInfoReplyData(queryCloneReply, numClonableZones);
        }

        /// <summary>
        /// Query the target radio to determine if any clonable zones exist.
        /// </summary>
        public QueryClonnableZonesExistReplyData QueryClonableZonesExists()
        {
            byte[] exists = null;
            byte[] result = null;

            try
            {
                result = this.sequenceMgr.QueryClonableZonesExists();
                exists = new byte[result.Length - 1];
                Buffer.BlockCopy(result, 1, exists, 0, exists.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return new QueryClonnableZonesExistReplyData(exists, Convert.ToInt16(result[0]));
        }

        /// <summary>
        /// Read a Clonable Zone at a given index
        /// </summary>
        /// <param name="clonableZoneIndex"> The clonable Zone index to read</param>
        /// <param name="encodingType"> The character encoding type used by device password. </param>
        /// <param name="pw"> The device pasword."></param>
        /// <param name="startChannelIndex"> The starting channel index to read.</param>
        /// <param name="endChannelIndex">  The ending channel index to read.</param>
        /// <returns></returns>
        public ReadZoneInfoAtClonableIndexReplyData ReadZoneInfoAtClonableIndex(ushort clonableZoneIndex, 
                                                                                RcmpConstants.PasswordEncodingType encodingType, string pw, 
                                                                                ushort startChannelIndex, 
                                                                                ushort endChannelIndex)
        {
            byte[] queryCloneReply = null;

            try
            {
                byte[] queryCloneResult = this.sequenceMgr.ReadZoneInfoAtClonableIndex(clonableZoneIndex, encodingType, pw, startChannelIndex, endChannelIndex);
                queryCloneReply = new byte[queryCloneResult.Length - 1];
                Buffer.BlockCopy(queryCloneResult, 1, queryCloneReply, 0, queryCloneReply.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }

            return new ReadZoneInfoAtClonableIndexReplyData(queryCloneReply);
        }

        /// <summary>
        /// Read the MPL Block Info from the target radio
        /// </summary>
        public MplBlockInfoData ReadMplBlockInfo()
        {
            byte[] queryMPLBlockReply = null;
            try
            {
                byte[] queryMPLBlockResult = this.sequenceMgr.ReadMplBlockInfo();
                queryMPLBlockReply = new byte[queryMPLBlockResult.Length - 1];
                Buffer.BlockCopy(queryMPLBlockResult, 1, queryMPLBlockReply, 0, queryMPLBlockReply.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }

            return new MplBlockInfoData(queryMPLBlockReply);
        }

        /// <summary>
        /// Get serial number from the device
        /// </summary>
        public string ReadSerialNumber()
        {
            string SN = "";

            try
            {
                byte[] queryResult = this.sequenceMgr.ReadSerialNumber();

                string v = System.Text.Encoding.UTF8.GetString(queryResult);

                foreach (char c in v)
                {
                    if (c == 0)
                    {
                        // drop the trailing NULL
                    }
                    else
                    {
                        SN += c;
                    }
                }
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }

            return SN;
        }

        /// <summary>
        /// Write the retrieved MPL Block Info into the target radio
        /// </summary>
        public void WriteMplBlockInfo(MplBlockInfoData mPLWriteData)
        {

            try
            {
                this.sequenceMgr.WriteMplBlockInfo(mPLWriteData);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
        }

        /// <summary>
        /// Write the zone data into the target radio at the clonable zone index
        /// </summary>
        public void WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData[] zoneWriteData)
        {

            try
            {
                this.sequenceMgr.WriteZoneInfoAtClonableIndex(zoneWriteData);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
        }

        /// <summary>
        /// Clones the retrieved MPL and Zone data an writes it into this device
        /// </summary>
        public void CloneDevice(MplBlockInfoData mPLWriteData, ZoneInfoAtClonableIndexWriteData[] zoneWriteData)
        {
            try
            {
                this.sequenceMgr.CloneDevice(mPLWriteData, zoneWriteData);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
        }

        /// <summary>
        /// Release unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method. Therefore, call GC.SuppressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    CloseSession(true);
                }

                m_disposed = true;
            }
        }

        #endregion
    }
}
