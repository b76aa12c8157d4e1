/*
 * Checks that the TopazManaged wrappers copy each native Topaz record field by field. Each test
 * fills a native struct, builds a wrapper from its address and compares the wrapper's fields. It
 * then writes back through op_Implicit into a fresh struct. The cases cover text cut to buffer
 * size, UTF-8 text, flat arrays seen as five channels, and Sample's far offsets.
 */
using System.Text;
using Alralio.Device_ManagedCpp.TopazManaged;
using Xunit;
using Native = Alralio.Device_Cpp.Topaz;

public unsafe class TopazManagedTests
{
    /// <summary>
    /// Copies the encoded bytes and a zero terminator; the text must fit the buffer with one byte
    /// to spare.
    /// </summary>
    static void Put(sbyte* buffer, string text, Encoding encoding)
    {
        byte[] bytes = encoding.GetBytes(text);
        for (int i = 0; i < bytes.Length; ++i) buffer[i] = (sbyte)bytes[i];
        buffer[bytes.Length] = 0;
    }

    /// <summary>
    /// Decodes up to the first zero byte explicitly as UTF-8, for text with non-ASCII characters;
    /// ASCII-only buffers are read with new string(sbyte*).
    /// </summary>
    static string Utf8(sbyte* buffer)
    {
        int length = 0;
        while (buffer[length] != 0) ++length;
        return new string(buffer, 0, length, Encoding.UTF8);
    }

    [Fact]
    public void TimeIsReadAndWrittenBack()
    {
        var native = new Native.Time { year = 2026, month = 12, day = 13, hour = 16, minute = 8, second = 53 };
        var time = new Time(&native);
        Assert.Equal(new[] { 2026, 12, 13, 16, 8, 53 }, new int[] { time.year, time.month, time.day, time.hour, time.minute, time.second });

        var written = new Native.Time();
        // op_Implicit hands back the pointer it wrote to.
        Assert.True(time.op_Implicit(&written) == &written);
        Assert.Equal(native, written);
    }

    [Fact]
    public void JobIsReadAndWrittenBackWithLongTextCut()
    {
        var native = new Native.Job { status = 5 };
        Put(native.identifier, "J-1", Encoding.ASCII);
        Put(native.name, "Calibration", Encoding.ASCII);
        var job = new Job(&native);
        Assert.Equal("J-1", job.identifier);
        Assert.Equal("Calibration", job.name);
        // The wrapper's status is unsigned, hence 5u.
        Assert.Equal(5u, job.status);

        job.identifier = new string('i', 25);
        job.status = 7;
        var written = new Native.Job();
        // Filling with 1 leaves no zero in the buffer unless the write puts one there. The
        // 19-character result therefore shows that a 25-character identifier is cut to 19 bytes
        // plus a terminator.
        for (int i = 0; i < 20; ++i) written.identifier[i] = 1;
        job.op_Implicit(&written);
        Assert.Equal(new string('i', 19), new string(written.identifier));
        // name was never set after the read, yet it is written back too.
        Assert.Equal("Calibration", new string(written.name));
        Assert.Equal(7, written.status);
    }

    [Fact]
    public void NetworkDescriptionReadsAndWritesUtf8AndCutsLongText()
    {
        var native = new Native.NetworkDescription { signalLevel = -60, channel = 11, mode = 2, rate = 54.5f };
        Put(native.SSID, "Café ☕", Encoding.UTF8);
        Put(native.MACAddress, "00:11:22:33:44:55", Encoding.ASCII);
        Put(native.authentification, "WPA2", Encoding.ASCII);
        var network = new NetworkDescription(&native);
        Assert.Equal("Café ☕", network.SSID);
        Assert.Equal("00:11:22:33:44:55", network.MACAddress);
        Assert.Equal("WPA2", network.authentification);
        Assert.Equal(new object[] { (short)-60, (byte)11, (byte)2, 54.5f },
            new object[] { network.signalLevel, network.channel, network.mode, network.rate });

        network.authentification = "Ünïcode " + new string('a', 300);
        var written = new Native.NetworkDescription();
        network.op_Implicit(&written);
        Assert.Equal("Café ☕", Utf8(written.SSID));
        Assert.Equal("00:11:22:33:44:55", new string(written.MACAddress));
        // The cut counts UTF-8 bytes. Ü and ï take two bytes each, so "Ünïcode " is 10 bytes. The
        // 199 usable bytes of the 200-byte buffer then leave room for 189 a's, 197 characters in
        // all.
        Assert.Equal(("Ünïcode " + new string('a', 300)).Substring(0, 197), Utf8(written.authentification));
        Assert.Equal(new object[] { (short)-60, (byte)11, (byte)2, 54.5f },
            new object[] { written.signalLevel, written.channel, written.mode, written.rate });
    }

    [Fact]
    public void ProfileDataIsReadAndWrittenBackAtItsOffsets()
    {
        var native = new Native.ProfileData();
        for (int i = 0; i < 155; ++i)
        {
            native.spectralValuesUncorrected[i] = i;
            native.differences[i] = 1000 + i;
        }
        for (int i = 0; i < 5; ++i) native.blendingFactors[i] = 0.5f + i;

        var profile = new ProfileData(&native);
        // The flat 155 floats appear as five rows of 31, so [4][30] is index 4 × 31 + 30 = 154,
        // and differences[1][0] is 1000 + 31 = 1031.
        Assert.Equal(0, profile.spectralValuesUncorrected[0][0]);
        Assert.Equal(154, profile.spectralValuesUncorrected[4][30]);
        Assert.Equal(1031, profile.differences[1][0]);
        Assert.Equal(1154, profile.differences[4][30]);
        Assert.Equal(new[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f }, profile.blendingFactors);

        var written = new Native.ProfileData();
        profile.op_Implicit(&written);
        for (int i = 0; i < 155; ++i)
        {
            Assert.Equal(native.spectralValuesUncorrected[i], written.spectralValuesUncorrected[i]);
            Assert.Equal(native.differences[i], written.differences[i]);
        }
        for (int i = 0; i < 5; ++i) Assert.Equal(native.blendingFactors[i], written.blendingFactors[i]);
    }

    [Fact]
    public void ProfileDataWithFewerDifferenceRowsStopsAfterTheNextSpectrum()
    {
        var profile = new ProfileData();
        // Keeps only the first two difference rows of a default ProfileData, whose written values
        // read back as -1.
        profile.differences = new float[2][] { profile.differences[0], profile.differences[1] };

        var written = new Native.ProfileData();
        profile.op_Implicit(&written);

        // With two difference rows, three spectra (indexes up to 92), two difference rows (up to
        // 61) and two blending factors are written; the rest keeps the fresh struct's zeros.
        Assert.Equal(-1f, written.spectralValuesUncorrected[3 * 31 - 1]);
        Assert.Equal(0f, written.spectralValuesUncorrected[3 * 31]);
        Assert.Equal(-1f, written.differences[2 * 31 - 1]);
        Assert.Equal(0f, written.differences[2 * 31]);
        Assert.Equal(-1f, written.blendingFactors[1]);
        Assert.Equal(0f, written.blendingFactors[2]);
    }

    [Fact]
    public void SampleIsReadFromItsFarOffsets()
    {
        var native = new Native.Sample { temperature = 23.5f };
        native.timeStamp.year = 2026;
        native.timeStamp.second = 59;
        // Setting the first and last element of each array checks both ends at the far offsets;
        // LabCh[4][4] is flat index 24.
        native.spectralValues[0] = 1;
        native.spectralValues[154] = 2;
        native.LabCh[0] = 3;
        native.LabCh[24] = 4;

        var sample = new Sample(&native);

        Assert.Equal(2026, sample.timeStamp.year);
        Assert.Equal(59, sample.timeStamp.second);
        Assert.Equal(23.5f, sample.temperature);
        Assert.Equal(new float[] { 1, 2, 3, 4 },
            new[] { sample.spectralValues[0][0], sample.spectralValues[4][30], sample.LabCh[0][0], sample.LabCh[4][4] });
    }
}
