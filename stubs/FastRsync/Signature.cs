// Stand-in for the FastRsync library (not served): rsync signatures. A signature lists, for each
// fixed-size chunk of a base file, its rolling Adler-32 checksum and its MD5, with the base file's
// MD5 (Base64) as BaseFileHash.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using FastRsync.Core;
using FastRsync.Diagnostics;
using FastRsync.Hash;

namespace FastRsync.Signature
{
    public class ChunkSignature
    {
        public long StartOffset { get; set; }
        public int Length { get; set; }
        public uint RollingChecksum { get; set; }
        public byte[] Hash { get; set; }
    }

    public class SignatureMetadata
    {
        /// <summary>
        /// MD5 of the whole base file, Base64.
        /// </summary>
        public string BaseFileHash { get; set; }
    }

    public class Signature
    {
        public int ChunkSize { get; set; }
        public SignatureMetadata Metadata { get; } = new SignatureMetadata();
        public List<ChunkSignature> Chunks { get; } = new List<ChunkSignature>();
    }

    public class SignatureBuilder
    {
        public int ChunkSize { get; set; } = BinaryFormat.DefaultChunkSize;

        /// <summary>
        /// Reads the base stream from its current position to its end.
        /// </summary>
        public void Build(Stream baseFile, SignatureWriter writer)
        {
            var chunks = new List<ChunkSignature>();
            var buffer = new byte[ChunkSize];
            long offset = 0;
            using (var fileHash = MD5.Create())
            using (var chunkHash = MD5.Create())
            {
                int read;
                while ((read = BinaryFormat.ReadFull(baseFile, buffer, ChunkSize)) > 0)
                {
                    fileHash.TransformBlock(buffer, 0, read, null, 0);
                    chunks.Add(new ChunkSignature
                    {
                        StartOffset = offset,
                        Length = read,
                        RollingChecksum = Adler32RollingChecksum.Calculate(buffer, 0, read),
                        Hash = chunkHash.ComputeHash(buffer, 0, read),
                    });
                    offset += read;
                }
                fileHash.TransformFinalBlock(buffer, 0, 0);
                writer.Write(ChunkSize, Convert.ToBase64String(fileHash.Hash), chunks);
            }
        }
    }

    public class SignatureWriter
    {
        private readonly Stream _stream;

        public SignatureWriter(Stream stream)
        {
            _stream = stream;
        }

        internal void Write(int chunkSize, string baseFileHash, List<ChunkSignature> chunks)
        {
            var writer = new BinaryWriter(_stream, Encoding.UTF8);
            writer.Write(BinaryFormat.SignatureHeader);
            writer.Write(chunkSize);
            writer.Write(baseFileHash);
            writer.Write(chunks.Count);
            foreach (var chunk in chunks)
            {
                writer.Write(chunk.Length);
                writer.Write(chunk.RollingChecksum);
                writer.Write(chunk.Hash);
            }
            writer.Flush();
        }
    }

    public class SignatureReader
    {
        private readonly Stream _stream;
        private readonly IProgress<ProgressReport> _progress;

        public SignatureReader(Stream stream, IProgress<ProgressReport> progress)
        {
            _stream = stream;
            _progress = progress;
        }

        /// <summary>
        /// Reads from the stream's current position; a stream that is no signature throws
        /// InvalidDataException.
        /// </summary>
        public Signature ReadSignature()
        {
            var reader = new BinaryReader(_stream, Encoding.UTF8);
            BinaryFormat.ExpectHeader(reader, BinaryFormat.SignatureHeader);
            var signature = new Signature { ChunkSize = reader.ReadInt32() };
            signature.Metadata.BaseFileHash = reader.ReadString();
            int count = reader.ReadInt32();
            long offset = 0;
            for (int i = 0; i < count; i++)
            {
                var chunk = new ChunkSignature { StartOffset = offset, Length = reader.ReadInt32(), RollingChecksum = reader.ReadUInt32(), Hash = reader.ReadBytes(16) };
                signature.Chunks.Add(chunk);
                offset += chunk.Length;
                _progress?.Report(new ProgressReport { CurrentPosition = i + 1, Total = count });
            }
            return signature;
        }
    }
}
