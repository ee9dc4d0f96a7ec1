// Stand-in for the FastRsync library (not served): deltas. A delta names the base file it was
// built against (its MD5, Base64) and lists copy commands (a range of the base) and data commands
// (new bytes); applying it to another base throws InvalidDataException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FastRsync.Core;
using FastRsync.Diagnostics;
using FastRsync.Hash;
using FastRsync.Signature;

namespace FastRsync.Delta
{
    public interface IDeltaWriter
    {
        void WriteMetadata(string baseFileHash);
        void WriteCopyCommand(long offset, long length);
        void WriteDataCommand(byte[] data, int offset, int count);
        void Finish();
    }

    public class DeltaBuilder
    {
        private readonly int _readBufferSize;

        public DeltaBuilder(int readBufferSize)
        {
            _readBufferSize = readBufferSize;
        }

        /// <summary>
        /// Scans the new file with the rolling checksum of the signature's chunk size: a window
        /// whose checksum and MD5 match a chunk of the base becomes a copy, the bytes between
        /// matches become data. The new file is read whole from its current position.
        /// </summary>
        public void BuildDelta(Stream newFile, SignatureReader signatureReader, IDeltaWriter writer)
        {
            var signature = signatureReader.ReadSignature();
            var chunksByChecksum = signature.Chunks.ToLookup(c => c.RollingChecksum);
            byte[] data = ReadToEnd(newFile);
            int n = signature.ChunkSize;

            writer.WriteMetadata(signature.Metadata.BaseFileHash);
            using (var md5 = MD5.Create())
            {
                int pos = 0, literalStart = 0;
                uint checksum = data.Length >= n ? Adler32RollingChecksum.Calculate(data, 0, n) : 0;
                while (pos + n <= data.Length)
                {
                    var match = Match(chunksByChecksum[checksum], data, pos, n, md5);
                    if (match != null)
                    {
                        writer.WriteDataCommand(data, literalStart, pos - literalStart);
                        writer.WriteCopyCommand(match.StartOffset, match.Length);
                        pos += n;
                        literalStart = pos;
                        if (pos + n <= data.Length)
                        {
                            checksum = Adler32RollingChecksum.Calculate(data, pos, n);
                        }
                    }
                    else
                    {
                        if (pos + n < data.Length)
                        {
                            checksum = Adler32RollingChecksum.Rotate(checksum, data[pos], data[pos + n], n);
                        }
                        pos++;
                    }
                }
                // The base's last chunk may be shorter than the chunk size; it can only match the
                // new file's tail.
                int tail = data.Length - pos;
                var last = tail > 0 ? signature.Chunks.LastOrDefault(c => c.Length == tail) : null;
                if (last != null && Match(new[] { last }, data, pos, tail, md5) != null)
                {
                    writer.WriteDataCommand(data, literalStart, pos - literalStart);
                    writer.WriteCopyCommand(last.StartOffset, last.Length);
                    literalStart = data.Length;
                }
                writer.WriteDataCommand(data, literalStart, data.Length - literalStart);
            }
            writer.Finish();
        }

        private static ChunkSignature Match(IEnumerable<ChunkSignature> candidates, byte[] data, int pos, int length, MD5 md5)
        {
            byte[] hash = null;
            foreach (var chunk in candidates.Where(c => c.Length == length))
            {
                hash = hash ?? md5.ComputeHash(data, pos, length);
                if (hash.SequenceEqual(chunk.Hash))
                {
                    return chunk;
                }
            }
            return null;
        }

        private byte[] ReadToEnd(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory, _readBufferSize);
                return memory.ToArray();
            }
        }
    }

    public class BinaryDeltaWriter : IDeltaWriter
    {
        private readonly BinaryWriter _writer;

        public BinaryDeltaWriter(Stream stream, int bufferSize)
        {
            _writer = new BinaryWriter(new BufferedStream(stream, bufferSize), Encoding.UTF8);
        }

        public void WriteMetadata(string baseFileHash)
        {
            _writer.Write(BinaryFormat.DeltaHeader);
            _writer.Write(baseFileHash ?? "");
        }

        public void WriteCopyCommand(long offset, long length)
        {
            _writer.Write(BinaryFormat.CopyCommand);
            _writer.Write(offset);
            _writer.Write(length);
        }

        public void WriteDataCommand(byte[] data, int offset, int count)
        {
            if (count == 0)
            {
                return;
            }
            _writer.Write(BinaryFormat.DataCommand);
            _writer.Write((long)count);
            _writer.Write(data, offset, count);
        }

        public void Finish()
        {
            _writer.Write(BinaryFormat.EndCommand);
            _writer.Flush();
        }
    }

    /// <summary>
    /// Joins copy commands that continue each other into one.
    /// </summary>
    public class AggregateCopyOperationsDecorator : IDeltaWriter
    {
        private readonly IDeltaWriter _decorated;
        private long _offset, _length;

        public AggregateCopyOperationsDecorator(IDeltaWriter decorated)
        {
            _decorated = decorated;
        }

        public void WriteMetadata(string baseFileHash)
        {
            _decorated.WriteMetadata(baseFileHash);
        }

        public void WriteCopyCommand(long offset, long length)
        {
            if (_length > 0 && _offset + _length == offset)
            {
                _length += length;
                return;
            }
            FlushCopy();
            _offset = offset;
            _length = length;
        }

        public void WriteDataCommand(byte[] data, int offset, int count)
        {
            if (count > 0)
            {
                FlushCopy();
            }
            _decorated.WriteDataCommand(data, offset, count);
        }

        public void Finish()
        {
            FlushCopy();
            _decorated.Finish();
        }

        private void FlushCopy()
        {
            if (_length > 0)
            {
                _decorated.WriteCopyCommand(_offset, _length);
            }
            _length = 0;
        }
    }

    public class BinaryDeltaReader
    {
        private readonly BinaryReader _reader;
        private readonly IProgress<ProgressReport> _progress;

        public BinaryDeltaReader(Stream stream, IProgress<ProgressReport> progress, int readBufferSize)
        {
            _reader = new BinaryReader(new BufferedStream(stream, readBufferSize), Encoding.UTF8);
            _progress = progress;
        }

        public string ReadBaseFileHash()
        {
            BinaryFormat.ExpectHeader(_reader, BinaryFormat.DeltaHeader);
            return _reader.ReadString();
        }

        /// <summary>
        /// Calls copy or data for each command, in order, after ReadBaseFileHash.
        /// </summary>
        public void Apply(Action<byte[]> data, Action<long, long> copy)
        {
            long commands = 0;
            byte command;
            while ((command = _reader.ReadByte()) != BinaryFormat.EndCommand)
            {
                if (command == BinaryFormat.CopyCommand)
                {
                    copy(_reader.ReadInt64(), _reader.ReadInt64());
                }
                else if (command == BinaryFormat.DataCommand)
                {
                    data(_reader.ReadBytes((int)_reader.ReadInt64()));
                }
                else
                {
                    throw new InvalidDataException("Unknown delta command " + command);
                }
                _progress?.Report(new ProgressReport { CurrentPosition = ++commands });
            }
        }
    }

    public class DeltaApplier
    {
        private readonly int _bufferSize;

        public DeltaApplier(int bufferSize)
        {
            _bufferSize = bufferSize;
        }

        /// <summary>
        /// Writes the new file into output. The basis must be the file the delta was built
        /// against (same MD5), else InvalidDataException.
        /// </summary>
        public void Apply(Stream basis, BinaryDeltaReader delta, Stream output)
        {
            string expected = delta.ReadBaseFileHash();
            basis.Seek(0, SeekOrigin.Begin);
            using (var md5 = MD5.Create())
            {
                if (Convert.ToBase64String(md5.ComputeHash(basis)) != expected)
                {
                    throw new InvalidDataException("The delta was built against another basis file");
                }
            }
            var buffer = new byte[_bufferSize];
            delta.Apply(data => output.Write(data, 0, data.Length), (offset, length) =>
            {
                basis.Seek(offset, SeekOrigin.Begin);
                while (length > 0)
                {
                    int read = basis.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                    if (read == 0)
                    {
                        throw new InvalidDataException("The delta copies past the end of the basis file");
                    }
                    output.Write(buffer, 0, read);
                    length -= read;
                }
            });
            output.Flush();
        }
    }
}
