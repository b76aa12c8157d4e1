/*
 * Exercises the Displaying model statics and view models. Logger, UserMessage, TableDisplayer and
 * DiagramDisplayer pass calls on to a target or to handlers of static events. DiagramData computes
 * axis borders, and ModalDialogViewModel and WindowRect raise or persist their values. Handlers
 * attached to static events are removed in finally blocks, because those events outlive the test
 * and would otherwise reach later tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Displaying.Model;
using Displaying.ViewModel;
using Xunit;

public class DisplayingModelTests
{
    [Fact]
    public void LoggerHandsEachCallWithItsTypeToTheInitTarget()
    {
        var lines = new List<string>();
        // Init sets the target that the Log calls below reach, each call passing its log type.
        Logger.Init((line, type) => lines.Add(type + " " + line));

        Logger.Log("a");
        Logger.LogWarning("b");
        Logger.LogError("c");
        Logger.LogProgress("d");

        Assert.Equal(new[] { "LogTypeInfo a", "LogTypeWarning b", "LogTypeError c", "LogTypeProgress d" }, lines);
    }

    [Fact]
    public void UserMessageCallsReachTheirEventsAndReturnTheHandlersAnswers()
    {
        var calls = new List<string>();
        // The ask handler's answer, 2, and the result handler's answer, 1, are what AskUser and
        // GetResult return.
        askUserDelegate ask = (title, text, b1, b2) => { calls.Add("ask " + title + text + b1 + b2); return 2; };
        askUserAsyncStartDelegate start = (title, text, b1, b2) => calls.Add("start " + title + text + b1 + b2);
        askUserAsyncCloseDelegate close = () => calls.Add("close");
        askUserAsyncResultDelegate result = () => 1;
        UserMessage.askUser += ask;
        UserMessage.askUserAsyncStart += start;
        UserMessage.askUserAsyncClose += close;
        UserMessage.askUserAsyncResult += result;
        try
        {
            Assert.Equal(2, UserMessage.AskUser("T", "q", "y", "n"));
            // The empty fourth argument simply vanishes from the recorded "start Urok".
            UserMessage.AskUserAsync("U", "r", "ok", "");
            UserMessage.Close();
            Assert.Equal(1, UserMessage.GetResult());
        }
        finally
        {
            UserMessage.askUser -= ask;
            UserMessage.askUserAsyncStart -= start;
            UserMessage.askUserAsyncClose -= close;
            UserMessage.askUserAsyncResult -= result;
        }

        Assert.Equal(new[] { "ask Tqyn", "start Urok", "close" }, calls);
    }

    [Fact]
    public void TableAndDiagramShowsReachTheirHandlers()
    {
        // Called before any handler is attached: showing with none must not throw.
        TableDisplayer.Show(new DataTable());

        var table = new DataTable("t");
        var data = new DiagramData();
        object shownTable = null, shownDiagram = null;
        ShowTableDelegate onTable = t => shownTable = t;
        ShowDiagramDelegate onDiagram = d => shownDiagram = d;
        TableDisplayer.showTable += onTable;
        DiagramDisplayer.showDiagram += onDiagram;
        try
        {
            TableDisplayer.Show(table);
            DiagramDisplayer.Show(data);
        }
        finally
        {
            TableDisplayer.showTable -= onTable;
            DiagramDisplayer.showDiagram -= onDiagram;
        }

        Assert.Same(table, shownTable);
        Assert.Same(data, shownDiagram);
    }

    [Fact]
    public void DiagramBordersSpanAllCurvesAndDefaultForEmptyLists()
    {
        var data = new DiagramData
        {
            XValues = new List<double> { 3, -1, 2 },
            YValues = new List<List<double>> { new List<double> { 1, 5 }, new List<double> { -2, 3 } },
        };
        double minX = 0, maxX = 0, minY = 0, maxY = 0;
        data.GetXBorders(ref minX, ref maxX);
        data.GetYBorders(ref minY, ref maxY);
        // X spans -1 to 3 over all x values, and Y spans -2 to 5 over both curves together.
        Assert.Equal(new[] { -1.0, 3, -2, 5 }, new[] { minX, maxX, minY, maxY });

        var empty = new DiagramData { XValues = new List<double>(), YValues = new List<List<double>>() };
        empty.GetXBorders(ref minX, ref maxX);
        empty.GetYBorders(ref minY, ref maxY);
        // Empty lists set 0 and 1 rather than keep the borders left in the variables by the first
        // call.
        Assert.Equal(new[] { 0.0, 1, 0, 1 }, new[] { minX, maxX, minY, maxY });
    }
}

public class ViewModelTests
{
    [Fact]
    public void FileAndFolderRequestsGiveEmptyWithoutAViewAndTheViewsAnswerWithOne()
    {
        var viewModel = new ModalDialogViewModel();
        // Without a subscribed view, every request yields an empty string.
        Assert.Equal("", viewModel.RaiseOpenFile("t", "d", "f", "e", true));
        Assert.Equal("", viewModel.RaiseSaveFile("p", "t", "d", "f", "e", true));
        Assert.Equal("", viewModel.RaiseSelectFolder("h", "d"));

        viewModel.OpenFile += (title, dir, filter, ext, check) => "open " + title + dir + filter + ext + check;
        viewModel.SaveFile += (path, title, dir, filter, ext, check) => "save " + path + title + dir + filter + ext + check;
        viewModel.SelectFolder += (header, dir) => "folder " + header + dir;
        // Each request returns its handler's answer, with the bool check flag passed through.
        Assert.Equal("open tdfeTrue", viewModel.RaiseOpenFile("t", "d", "f", "e", true));
        Assert.Equal("save ptdfeFalse", viewModel.RaiseSaveFile("p", "t", "d", "f", "e", false));
        Assert.Equal("folder hd", viewModel.RaiseSelectFolder("h", "d"));
    }

    [Fact]
    public void RaiseCloseReachesTheCloseHandlers()
    {
        var dialog = new ModalDialogViewModel("title", null);
        object sender = null;
        dialog.Close += (s, e) => sender = s;

        dialog.RaiseClose();

        // RaiseClose passes the dialog itself as sender.
        Assert.Same(dialog, sender);
    }

    [Fact]
    public void WindowRectDefaultsAndPersistsThroughTheAppSettings()
    {
        // A fresh name makes sure that no values stored by earlier runs replace the defaults.
        string name = "Window" + Guid.NewGuid().ToString("N");
        var rect = new WindowRect(name);
        Assert.Equal(new[] { 0.0, 0, 1024, 768 }, new[] { rect.X, rect.Y, rect.W, rect.H });

        var changed = new List<string>();
        rect.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
        rect.X = 10;
        rect.Y = 20;
        rect.W = 300;
        rect.H = 200;

        // A second WindowRect of the same name reads what the setters stored, and each setter
        // raised PropertyChanged with its own name.
        var again = new WindowRect(name);
        Assert.Equal(new[] { 10.0, 20, 300, 200 }, new[] { again.X, again.Y, again.W, again.H });
        Assert.Equal(new[] { "X", "Y", "W", "H" }, changed);
    }
}
