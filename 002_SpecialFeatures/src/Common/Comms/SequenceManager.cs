using CommonError.CommsErrors;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common.Comms
{
    /// <summary>
    /// Handles the sequence of messages that need to be sent to a MOTOTRBO device for
    /// clone-related operations.
    /// </summary>
    public class SequenceManager : ISequenceManager
    {
        private IMessageExecutor rcmpWrapper;
        private IOController ioController;
        private int headerBytes = 0;
        protected IMessageExecutor RcmpWrapper { get => rcmpWrapper; }
        protected IOController IOController 
        { get => ioController; private set => ioController = value; }

        /// <summary>
        ///  CTOR
        /// </summary>
        /// <param name="rcmpWrapper"></param>
        public SequenceManager(IMessageExecutor rcmpWrapper)
        {
            this.rcmpWrapper = rcmpWrapper;
            IOController = new IOController(this.rcmpWrapper, this.headerBytes, false);
        }
        #region ISequenceManager Members
        /// <summary>
        /// Query the target radio to read and return information about its clonable zones.
        /// </summary>
        /// <param name="clonableZoneStartIndex"> Index of the first clonable zone to retrieve.</param>
        /// <param name="clonableZoneEndIndex"> Index of the last clonable zone to retrieve.</param>
        public byte[] QueryClonableZonesInformation(UInt16 clonableZoneStartIndex, UInt16 clonableZoneEndIndex)
        {
            byte[] byteResult1 = null;
            try
            {
                byte[] byteResult = IOController.QueryClonableZonesInfo(clonableZoneStartIndex, clonableZoneEndIndex);
                byteResult1 = new byte[byteResult.Length - 1];
                Buffer.BlockCopy(byteResult, 1, byteResult1, 0, byteResult1.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return byteResult1;
        }

        /// <summary>
        /// Query the target radio to deterimine if it has any clonable zones.
        /// </summary>
        public byte[] QueryClonableZonesExists()
        {
            byte[] byteResult1 = null;
            try
            {
                byte[] byteResult = IOController.QueryClonableZonesExists();
                byteResult1 = new byte[byteResult.Length - 1];
                Buffer.BlockCopy(byteResult, 1, byteResult1, 0, byteResult1.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return byteResult1;
        }

        /// <summary>
        ///  Read Zone Info from Clonable Index
        /// </summary>
        /// <param name="clonableZoneIndex"></param>
        /// <param name="encodingType"></param>
        /// <param name="pw"></param>
        /// <param name="startChannelIndex"></param>
        /// <param name="endChannelIndex"></param>
        /// <returns></returns>
        public byte[] ReadZoneInfoAtClonableIndex(UInt16 clonableZoneIndex, RcmpConstants.PasswordEncodingType encodingType, string pw,
                                                  UInt16 startChannelIndex, ushort endChannelIndex)
        {
            byte[] byteResult1 = null;
            try
            {
                byte[] byteResult = IOController.ReadZoneInfoAtClonableIndex(clonableZoneIndex, encodingType, pw, startChannelIndex, endChannelIndex);
                byteResult1 = new byte[byteResult.Length - 1];
                Buffer.BlockCopy(byteResult, 1, byteResult1, 0, byteResult1.Length);
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return byteResult1;
        }

        /// <summary>
        /// Read Mpl From Radio
        /// </summary>
        public byte[] ReadMplBlockInfo()
        {
            byte[] byteResult1 = null;
            try
            {
                byte[] byteResult = IOController.ReadMplBlockInfo();
                byteResult1 = new byte[byteResult.Length - 1];
                Buffer.BlockCopy(byteResult, 1, byteResult1, 0, byteResult1.Length);

            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return byteResult1;
        }


        public byte[] ReadSerialNumber()
        {
            byte[] byteResult1 = null;
            try
            {
                byteResult1 = IOController.ReadSerialNumber();
            }
            catch (Exception e)
            {
                throw new CommonCommunicationsException(e.Message);
            }
            return byteResult1;
        }
        
        /// <summary>
        /// Enters Clone Mode on the target radio.
        /// </summary>
        public void EnterCloneMode()
        {
            try
            {
                IOController.EnterCloneMode();
            }
            catch (Exception ex)
            {
                throw new CommonCommunicationsException("Error: Enter Clone Mode failure. " + ex.Message);
            }
        }

        /// <summary>
        /// Exits Clone Mode on the target radio.
        /// </summary>
        public void ExitCloneMode()
        {
            try
            {
                IOController.ExitCloneMode();
            }
            catch (Exception ex)
            {
                throw new CommonCommunicationsException("Error: Exit Clone Mode failure. " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the radio MPL information to the target radio.
        /// </summary>
        public void WriteMplBlockInfo(MplBlockInfoData mPLWriteData)
        {
            try
            {
                IOController.WriteMplBlockInfo(mPLWriteData);
            }
            catch (Exception ex)
            {
                throw new CommonCommunicationsException(ex.Message + " Writing MPL Data failed. One possible cause might be that the target radio's MPL List has more than 59 entries.");
            }
        }

        /// <summary>
        /// Writes the Zone data to the target radio.
        /// </summary>
        public void WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData[] zoneWriteData)
        {
            try
            {
                for (int i = 0; i < zoneWriteData.Length; i++)
                {
                    IOController.WriteZoneInfoAtClonableIndex(zoneWriteData[i]);
                }
            }
            catch (Exception ex)
            {
                throw new CommonCommunicationsException(ex.Message + " Writing Clone Data failed.");
            }
        }

        /// <summary>
        /// Clones the MPL and Zone radio data into the target radio
        /// </summary>
        public void CloneDevice(MplBlockInfoData mPLWriteData, ZoneInfoAtClonableIndexWriteData[] zoneWriteData)
        {
            try
            {
                EnterCloneMode();
                try
                {
                    WriteMplBlockInfo(mPLWriteData);
                    WriteZoneInfoAtClonableIndex(zoneWriteData);
                }
                finally
                {
                    ExitCloneMode();
                }
            }
            catch (Exception ex)
            {
                throw new CommonCommunicationsException(ex.Message);
            }
        }

        #endregion
    }
}
