/*
 * Checks the client Blob helper against the shared server fixture. The server hands out a SAS URL
 * for one new blob, and a stream uploaded there must download back byte for byte. A malformed URL
 * fails with UriFormatException. GzipRsyncable.Compress must produce plain gzip that GZipStream
 * unpacks to the input, at less than half its size.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Gardalor.Contractor.Gemini.Models.Api.Client.Utils;
using Xunit;

public class BlobTests : IClassFixture<FileSyncServer>
{
    private readonly FileSyncServer _server;

    public BlobTests(FileSyncServer server)
    {
        _server = server;
    }

    [Fact]
    public void UploadedStreamIsDownloadedThroughItsSasUrl()
    {
        string answer = _server.Get("t-demo/projects/p-site/blobs/new/multiple?count=1");
        // The blobUrl is cut out of the JSON answer with a regex, and Regex.Unescape removes the
        // backslash escapes in it.
        string url = Regex.Unescape(Regex.Match(answer, "\"blobUrl\":\"([^\"]+)\"").Groups[1].Value);
        var data = Encoding.UTF8.GetBytes(string.Join("\n", Enumerable.Range(0, 5000)));

        new Blob(url).UploadAsync(new MemoryStream(data)).Wait();
        var downloaded = new MemoryStream();
        new Blob(url).DownloadAsync(downloaded).Wait();

        Assert.Equal(data, downloaded.ToArray());
    }

    [Fact]
    public void MalformedSasUrlFailsBeforeAnyTransfer()
    {
        Assert.Throws<UriFormatException>(() => new Blob("not a url").UploadAsync(new MemoryStream(new byte[1])).GetAwaiter().GetResult());
    }
}

public class GzipRsyncableTests
{
    [Fact]
    public void CompressedOutputIsGzipOfTheInput()
    {
        // The numbers repeat with period 977, so the input compresses well below half its length.
        var data = Encoding.UTF8.GetBytes(string.Join(" ", Enumerable.Range(0, 50000).Select(i => i % 977)));
        var compressed = new MemoryStream();

        GzipRsyncable.Compress(new MemoryStream(data), compressed);

        compressed.Position = 0;
        var unpacked = new MemoryStream();
        new GZipStream(compressed, CompressionMode.Decompress).CopyTo(unpacked);
        Assert.Equal(data, unpacked.ToArray());
        Assert.True(compressed.Length < data.Length / 2);
    }
}
