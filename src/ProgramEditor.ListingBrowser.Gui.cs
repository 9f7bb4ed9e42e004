/*
 * Defines the enums that the editor interface uses. ProgramEditorState feeds
 * NotifyEditorStateChange, SelectionType backs the listing browser's SelectionType property, and
 * ListItemType lists 23 line kinds.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
    #region "  Enumerations  "
    #region "  ProgramEditorState  "

#pragma warning disable 1591
    /// <summary>
    /// No explicit values are given, so Editing is 0 and the type's default. Reordering the members
    /// changes their numbers.
    /// </summary>
    public enum ProgramEditorState
    {
        Editing,
        DebugIdle,
        DebugRunning,
    }
#pragma warning restore 1591

    #endregion

    #region "  ListItemType  "

#pragma warning disable 1591
    /// <summary>
    /// Values follow declaration order, from COMMENT as 0 to OTHER as 22.
    /// </summary>
    public enum ListItemType
    {
        COMMENT,
        LOCAL_VARIABLES_DEFTINITION,
        END_BLOCK,
        BLOCK,
        END_IF,
        ELSE_IF,
        IF,
        ELSE,
        ON_ERROR,
        FINALLY,
        END_LOOP,
        EXIT_LOOP,
        LOOP,
        EXIT_FOR,
        FOR,
        NEXT,
        TO,
        STEP,
        END,
        ERROR,
        EXIT,
        ASSIGN,
        OTHER,
    }
#pragma warning restore 1591

    #endregion

    #region "  SelectionType  "

#pragma warning disable 1591
    /// <summary>
    /// Line is 0, so a default SelectionType is Line.
    /// </summary>
    public enum SelectionType
    {
        Line,
        Block
    }
#pragma warning restore 1591

    #endregion
    #endregion
}
