/*
 * Covers Settings, an XML file store addressed by slash-separated node paths, and the string,
 * DateTime and XmlNode extensions in Utils. The Settings tests write to unique files in the temp
 * folder and delete them afterwards. They show that Read returns false and keeps the value when a
 * node is missing or unparsable. They also show that lists are stored as numbered Value nodes, and
 * that a file which fails to load is left untouched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using Utils;
using Xunit;

public class SettingsTests
{
    static string NewFile()
    {
        // The name has no extension: Settings adds ".xml", so the file on disk is this name plus
        // ".xml".
        return Path.Combine(Path.GetTempPath(), "settings" + Guid.NewGuid().ToString("N"));
    }

    [Fact]
    public void ValuesAndListsWrittenByOneSettingsAreReadByANewOneOfTheSameFile()
    {
        string file = NewFile();
        var writer = new Settings(file);
        writer.Write("Flags/On", true);
        writer.Write("Number", 2.5);
        writer.Write("Count", 42);
        writer.Write("Name", "probe");
        writer.Write("Bools", new List<bool> { true, false });
        writer.Write("Doubles", new List<double> { 1.5, -3 });
        writer.Write("Ints", new List<int> { 7, 8, 9 });
        writer.Write("Strings", new List<string> { "a", "b" });
        writer.Write("Names", new ObservableCollection<string> { "x", "y" });

        // A second instance opened with the explicit ".xml" name finds every value, so each Write
        // has already reached the file.
        var reader = new Settings(file + ".xml");
        bool on = false; double number = 0; int count = 0; string name = "";
        var bools = new List<bool>(); var doubles = new List<double>(); var ints = new List<int>();
        var strings = new List<string>(); var names = new ObservableCollection<string>();
        Assert.True(reader.Read("Flags/On", ref on));
        Assert.True(reader.Read("Number", ref number));
        Assert.True(reader.Read("Count", ref count));
        Assert.True(reader.Read("Name", ref name));
        reader.Read("Bools", ref bools);
        reader.Read("Doubles", ref doubles);
        reader.Read("Ints", ref ints);
        reader.Read("Strings", ref strings);
        reader.Read("Names", ref names);
        File.Delete(file + ".xml");

        Assert.True(on);
        Assert.Equal(2.5, number);
        Assert.Equal(42, count);
        Assert.Equal("probe", name);
        Assert.Equal(new[] { true, false }, bools);
        Assert.Equal(new[] { 1.5, -3 }, doubles);
        Assert.Equal(new[] { 7, 8, 9 }, ints);
        Assert.Equal(new[] { "a", "b" }, strings);
        Assert.Equal(new[] { "x", "y" }, names);
    }

    [Fact]
    public void AMissingOrUnparsableNodeReturnsFalseAndKeepsTheValue()
    {
        string file = NewFile();
        var settings = new Settings(file);
        settings.Write("Text", "not a number");
        File.Delete(file + ".xml");

        bool flag = true; double number = 1.5; int count = 3; string text = "kept";
        Assert.False(settings.Read("Missing", ref text));
        Assert.False(settings.Read("Text", ref flag));
        Assert.False(settings.Read("Text", ref number));
        Assert.False(settings.Read("Text", ref count));
        Assert.Equal("kept", text);
        Assert.True(flag);
        Assert.Equal(1.5, number);
        Assert.Equal(3, count);
    }

    [Fact]
    public void AListReadStopsAtTheFirstGapOrUnparsableEntry()
    {
        string file = NewFile();
        var settings = new Settings(file);
        settings.Write("List/Value0", "1");
        settings.Write("List/Value1", "2");
        // Value2 is missing, so the read of List stops after two entries.
        settings.Write("List/Value3", "4");
        settings.Write("Bad/Value0", "5");
        // The unparsable "x" ends the read of Bad, so Value2 is never reached.
        settings.Write("Bad/Value1", "x");
        settings.Write("Bad/Value2", "6");
        File.Delete(file + ".xml");

        // The 99 is gone afterwards: the read replaces the list's contents rather than appending
        // to them.
        var list = new List<int> { 99 };
        settings.Read("List", ref list);
        var bad = new List<int>();
        settings.Read("Bad", ref bad);

        Assert.Equal(new[] { 1, 2 }, list);
        Assert.Equal(new[] { 5 }, bad);
    }

    [Fact]
    public void AShorterListWrittenOverALongerOneReadsBackAlone()
    {
        string file = NewFile();
        var settings = new Settings(file);
        settings.Write("Ints", new List<int> { 7, 8, 9 });
        // A read stops at the first gap, so getting back only 1 from a new instance shows that the
        // second Write removed the old Value1 and Value2.
        settings.Write("Ints", new List<int> { 1 });

        var ints = new List<int>();
        new Settings(file).Read("Ints", ref ints);
        File.Delete(file + ".xml");

        Assert.Equal(new[] { 1 }, ints);
    }

    [Fact]
    public void AFileThatCannotBeReadIsNotSavedOver()
    {
        string file = NewFile() + ".xml";
        // The root element is never closed, so the file fails to parse.
        File.WriteAllText(file, "<settings><Count>3</Count>");

        var settings = new Settings(file);
        int count = 0;
        Assert.False(settings.Read("Count", ref count));
        settings.Write("Count", 4);
        string text = File.ReadAllText(file);
        File.Delete(file);

        // Neither the failed read nor the Write changed the file's text.
        Assert.Equal("<settings><Count>3</Count>", text);
    }
}

public class ExtensionTests
{
    [Fact]
    public void SplitSmartKeepsQuotedDelimitersAndSkipsEmptyPieces()
    {
        // The quoted "b,c" stays whole with its quotes removed, and the empty piece between the
        // two commas is dropped.
        Assert.Equal(new[] { "a", "b,c", "d" }, "a,\"b,c\",,d".SplitSmart(","));
    }

    [Fact]
    public void DatesFormatWithTheirOffset()
    {
        var date = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        // A UTC time shows the offset +00:00 in both formats.
        Assert.Equal("2024-01-02 03:04:05 GMT+00:00", date.ToUTCString());
        Assert.Equal("2024-01-02T03:04:05+00:00", date.ToXMLString());
    }

    [Fact]
    public void AppendAttributeAndAppendChildBuildTheNode()
    {
        var doc = new XmlDocument();
        XmlNode root = doc.AppendChild(doc.CreateElement("root"));

        root.AppendAttribute(doc, "id", "7");
        XmlNode named = root.AppendChild(doc, "name", "probe");
        // An empty value gives an element with no child nodes, serialized as <empty />.
        XmlNode empty = root.AppendChild(doc, "empty", "");

        Assert.Equal("<root id=\"7\"><name>probe</name><empty /></root>", doc.OuterXml);
        Assert.Same(root, named.ParentNode);
        Assert.False(empty.HasChildNodes);
    }
}
