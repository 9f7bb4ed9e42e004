// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the look of the editors (one plain
// scheme: Tahoma, a warm light panel colour, dark blue labels and banner) and the kit's form.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>A font and colours that ApplyTo sets on the control handed in.</summary>
	public abstract class Traits
	{
		protected static readonly Color PanelColor = Color.FromArgb(248, 247, 242);
		protected static readonly Color InkColor = Color.FromArgb(32, 48, 96);

		private readonly Font font;
		private readonly Color foreColor;
		private readonly Color backColor;

		protected Traits(Font font, Color foreColor, Color backColor)
		{
			this.font = font;
			this.foreColor = foreColor;
			this.backColor = backColor;
		}

		public void ApplyTo(Control control)
		{
			control.Font = font;
			control.ForeColor = foreColor;
			control.BackColor = backColor;
		}
	}

	/// <summary>The panel that holds an editor's fields.</summary>
	public class FieldSetTraits : Traits
	{
		public FieldSetTraits() : base(new Font("Tahoma", 9F), SystemColors.ControlText, PanelColor)
		{
		}
	}

	/// <summary>The label before a field.</summary>
	public class FieldLabelTraits : Traits
	{
		public FieldLabelTraits() : base(new Font("Tahoma", 10F, FontStyle.Bold), InkColor, Color.Transparent)
		{
		}
	}

	public class ButtonTraits : Traits
	{
		public ButtonTraits() : base(new Font("Tahoma", 9F), SystemColors.ControlText, SystemColors.Control)
		{
		}
	}

	public class TabPageTraits : Traits
	{
		public TabPageTraits() : base(new Font("Tahoma", 9F), SystemColors.ControlText, PanelColor)
		{
		}
	}

	/// <summary>The caption across the top of an editor.</summary>
	public class BannerTraits : Traits
	{
		public BannerTraits() : base(new Font("Tahoma", 11F, FontStyle.Bold), Color.White, InkColor)
		{
		}
	}

	public static class ListViewSelectedItemHighlighter
	{
		/// <summary>The background of a selected row while its list has not the focus.</summary>
		public static Color NotFocusBackColor
		{
			get { return Color.FromArgb(220, 218, 208); }
		}
	}

	/// <summary>The kit's base of the host's dialogs.</summary>
	public class AutoForm : Form
	{
	}
}
