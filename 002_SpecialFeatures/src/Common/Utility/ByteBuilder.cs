using SpecialFeatures.Protocol;

namespace SpecialFeatures.Common.Utility
{
    /// <summary>
    /// Writes and reads the fields of RCMP messages: ushort as 2 bytes big-endian, byte as 1 byte, byte[] as is.
    /// </summary>
    public static class ByteBuilder
    {
        /// <summary>
        /// Writes the given fields one after another into the buffer.
        /// </summary>
        /// <param name="buffer"> Buffer to write into.</param>
        /// <param name="offset"> Where the first field goes.</param>
        /// <param name="fields"> The fields: ushort, byte or byte[].</param>
        /// <returns> Number of bytes written.</returns>
        public static int Set(byte[] buffer, int offset, params object[] fields)
        {
            int position = offset;
            foreach (object field in fields)
            {
                switch (field)
                {
                    case ushort word:
                        buffer[position] = (byte)(word >> 8);
                        buffer[position + 1] = (byte)word;
                        break;
                    case byte single:
                        buffer[position] = single;
                        break;
                    case byte[] bytes:
                        Buffer.BlockCopy(bytes, 0, buffer, position, bytes.Length);
                        break;
                    default:
                        throw new ArgumentException("Unsupported RCMP field type " + field?.GetType().Name);
                }
                position += Size(field);
            }
            return position - offset;
        }

        /// <summary>
        /// Checks that the reply at the offset carries the expected opcode and returns its result code.
        /// </summary>
        /// <param name="buffer"> Reply buffer.</param>
        /// <param name="offset"> Where the reply opcode starts.</param>
        /// <param name="expectedOpcode"> The reply opcode of the request.</param>
        /// <returns> The reply result, or Undefined when the opcode differs or the reply is too short.</returns>
        public static RcmpReplyResult Get(byte[] buffer, int offset, ushort expectedOpcode)
        {
            if (buffer == null || buffer.Length < offset + Size(expectedOpcode) + 1 ||
                ((buffer[offset] << 8) + buffer[offset + 1]) != expectedOpcode)
            {
                return RcmpReplyResult.Undefined;
            }
            return (RcmpReplyResult)buffer[offset + Size(expectedOpcode)];
        }

        /// <summary>
        /// Reads fields out of the buffer; each entry of fields gives the type to read and receives the value.
        /// A byte[] takes all the bytes that are left.
        /// </summary>
        /// <param name="buffer"> Buffer to read from.</param>
        /// <param name="offset"> Where the first field starts.</param>
        /// <param name="length"> Number of bytes that may be read.</param>
        /// <param name="fields"> ushort, byte or byte[] entries, replaced by the values read.</param>
        /// <returns> Number of bytes read.</returns>
        public static int Get(byte[] buffer, int offset, int length, object[] fields)
        {
            int position = offset;
            for (int i = 0; i < fields.Length; i++)
            {
                switch (fields[i])
                {
                    case ushort:
                        fields[i] = (ushort)((buffer[position] << 8) + buffer[position + 1]);
                        break;
                    case byte:
                        fields[i] = buffer[position];
                        break;
                    case byte[]:
                        byte[] rest = new byte[offset + length - position];
                        Buffer.BlockCopy(buffer, position, rest, 0, rest.Length);
                        fields[i] = rest;
                        break;
                    default:
                        throw new ArgumentException("Unsupported RCMP field type " + fields[i]?.GetType().Name);
                }
                position += Size(fields[i]);
            }
            return position - offset;
        }

        /// <summary>
        /// Number of bytes a field takes in a message.
        /// </summary>
        public static int Size(object field)
        {
            switch (field)
            {
                case ushort:
                    return 2;
                case byte:
                    return 1;
                case byte[] bytes:
                    return bytes.Length;
                default:
                    throw new ArgumentException("Unsupported RCMP field type " + field?.GetType().Name);
            }
        }
    }
}
