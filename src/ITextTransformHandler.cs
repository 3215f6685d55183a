/*
 * Declares one text transform hook, TabSelection, for a note's text.
 */
namespace GooeyNotes
{
    public interface ITextTransformHandler
    {
        void TabSelection();
    }
}
