/*
 * Receives note-level commands such as style settings, modification, closing, deletion and
 * duplication.
 */
namespace GooeyNotes
{
    public interface INoteCommandHandler
    {
        void OnShowStyleSettings();
        void OnModified();
        void OnClosing();
        void OnDelete();
        void OnDuplicate();
    }
}
