/*
 * Passes a DiagramData to the showDiagram subscribers; Show invokes the event without a null
 * check, so a subscriber has to be attached first.
 */
namespace Displaying.Model
{
    public delegate void ShowDiagramDelegate(DiagramData data);

    public class DiagramDisplayer
    {
        public static event ShowDiagramDelegate showDiagram;
        public static void Show(DiagramData data)
        {
            showDiagram(data);
        }

    }
}
