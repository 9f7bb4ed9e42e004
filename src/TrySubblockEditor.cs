/*
 * Supplies the default editor for ITrySubblock targets: the provider accepts only such targets and
 * creates an editor whose GUI is an EmptyProgramComponentEditorControl with the TrySubblock
 * caption.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// TrySubblock用デフォルトエディタ
    /// </summary>
    public class TrySubblockEditor : ProgramComponentEditor
    {
        private EmptyProgramComponentEditorControl editor;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="initTarget">エディタ対象オブジェクト</param>
        public TrySubblockEditor(IProgramComponent initTarget)
            : base(initTarget)
        {
            // One control is built per editor, and every Gui call returns that same instance.
            editor = new EmptyProgramComponentEditorControl();
            editor.Caption = ProgramComponentEditorCaptions.TrySubblockEditorCaption;
        }

        /// <summary>
        /// エディタGUIオブジェクトを指定する
        /// </summary>
        public override System.Windows.Forms.Control Gui
        {
            get
            {
                return editor;
            }
        }
    }

    /// <summary>
    /// TrySubblock用デフォルトエディタのプロバイダ
    /// </summary>
    public class TrySubblockEditorProvider : ProgramComponentEditorProvider
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrySubblockEditorProvider()
        {
        }

        /// <summary>
        /// 指定オブジェクトがテストターゲットであるか確認する
        /// </summary>
        /// <param name="target">テスト対象オブジェクト</param>
        /// <returns>ITrySubblock以外ならfalse</returns>
        public override bool Test(object target)
        {
            // Create is meant for targets that pass this test.
            return target is ITrySubblock;
        }

        /// <summary>
        /// TrySubblockEditorのインスタンスを作成する
        /// </summary>
        /// <returns>TrySubblockEditorのインスタンス</returns>
        public override IObjectGuiMediator Create(object target)
        {
            // The cast throws InvalidCastException when target is not an IProgramComponent,
            // because Test checks only ITrySubblock.
            return new TrySubblockEditor((IProgramComponent)target);
        }
    }
}
