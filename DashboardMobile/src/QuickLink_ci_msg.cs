/*
 * Holds one message's fields as plain settable properties, with no validation or logic linking
 * them.
 */
using System;
using System.Collections.Generic;

namespace Dashboard_Mobile
{
    public class QuickLink_ci_msg
    {
        public byte SourceAddress { get; set; }
        public byte DestinationAddress { get; set; }
        public UInt32 PGN { get; set; }
        /// <summary>
        /// Stays null until assigned, and nothing keeps its count in step with DataSize.
        /// </summary>
        public List<byte> Data { get; set; }
        public byte DataSize { get; set; }
        public byte Checksum { get; set; }
        public byte ByteCnt { get; set; }
        public byte Escape { get; set; }
    }
}
