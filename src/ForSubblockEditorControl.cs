/*
 * Lays out a FOR-loop editor panel with a variable, initial value, terminate value and step, and
 * connects each input field to collaborators supplied from outside. The owner binds each field's
 * Coordinator to a value proxy. It shares one itemizer and one messenger across all four fields,
 * and one numeric keypad across the three numeric fields. When focus enters or leaves any of the
 * four fields, the control raises EditMenuChangeRequest with a state array from its MenuStateList
 * and the focused field as the menu target.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class ForSubblockEditorControl : ProgramComponentEditorControlBase, IItemizing, IMessaging
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
    private System.ComponentModel.IContainer components = null;
    protected System.Windows.Forms.Label equLabel;
    protected System.Windows.Forms.Label variableLabel;
    private Agilent.BELDEREX.GuiModels.ComboBoxStringField variableComboBoxStringField;
    protected System.Windows.Forms.Label initialValueLabel;
    private Agilent.BELDEREX.GuiModels.TextBoxNumericField fromTextBoxNumericField;
    protected System.Windows.Forms.Label toLabel;
    private Agilent.BELDEREX.GuiModels.TextBoxNumericField toTextBoxNumericField;
    protected System.Windows.Forms.Label terminateValueLabel;
    private Agilent.BELDEREX.GuiModels.TextBoxNumericField stepTextBoxNumericField;
    protected System.Windows.Forms.Label forLabel;
    protected System.Windows.Forms.Label stepValueLabel;
    protected System.Windows.Forms.Label stepLabel;
    /// <summary>
    /// Each control instance has its own state list, and the Enter and Leave handlers pass its
    /// arrays to subscribers.
    /// </summary>
    private MenuStateList stateList = new MenuStateList();
		
		public ForSubblockEditorControl()
		{
			// Creates the input fields; until this returns they are null, and every Set method
			// below would throw NullReferenceException.
			InitializeComponent();
		}

		/// <summary>
		/// Replaces the proxy on the field's Coordinator. The control stores no loop values itself,
		/// so whatever the proxy's delegates read and write is the data being edited.
		/// </summary>
		public void SetVariableFieldProxy(StringProxy proxy)
		{
			variableComboBoxStringField.Coordinator.Proxy = proxy;
		}
		
		/// <summary>
		/// The from, to and step fields take numeric proxies, while the variable combo box takes a
		/// string proxy.
		/// </summary>
		public void SetFromFieldProxy(NumericProxy proxy)
		{
			fromTextBoxNumericField.Coordinator.Proxy = proxy;
		}
		
		public void SetToFieldProxy(NumericProxy proxy)
		{
			toTextBoxNumericField.Coordinator.Proxy = proxy;
		}
		
		public void SetStepFieldProxy(NumericProxy proxy)
		{
			stepTextBoxNumericField.Coordinator.Proxy = proxy;
		}
		
		#region EditMenu
		
		/// <summary>
		/// Explicit accessors over the private event let callers subscribe here, while only
		/// changeMenu raises it.
		/// </summary>
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{
			add{editMenuChangeRequest += value;}
			remove{editMenuChangeRequest -= value;}
		}
		
		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;
		
		#endregion
	
		#region IItemizing メンバ
	
		/// <summary>
		/// The same itemizer instance goes to all four fields, so a later call replaces it on every
		/// field at once.
		/// </summary>
		public void SetItemizer(IItemizer itemizer)
		{
			variableComboBoxStringField.Coordinator.Itemizer = itemizer;
			fromTextBoxNumericField.Coordinator.Itemizer = itemizer;
			toTextBoxNumericField.Coordinator.Itemizer = itemizer;
			stepTextBoxNumericField.Coordinator.Itemizer = itemizer;
		}
	
		#endregion
		
		#region IMessaging メンバ
	
		public void SetMessenger(IMessenger Messenger)
		{
			variableComboBoxStringField.Coordinator.Messenger = Messenger;
			fromTextBoxNumericField.Coordinator.Messenger = Messenger;
			toTextBoxNumericField.Coordinator.Messenger = Messenger;
			stepTextBoxNumericField.Coordinator.Messenger = Messenger;
		}
	
		#endregion
		
		#region IKeypad メンバ
	
		/// <summary>
		/// The combo box gets no keypad; only the three numeric fields share this one instance.
		/// </summary>
		public void SetKeypad(NumericKeyPad keypad)
		{
			fromTextBoxNumericField.Coordinator.SetKeypad(keypad);
			toTextBoxNumericField.Coordinator.SetKeypad(keypad);
			stepTextBoxNumericField.Coordinator.SetKeypad(keypad);
		}
		
		#endregion

		/// <summary>
		/// ControlLoad 時の処理
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first. The label traits are then applied after
			// InitializeComponent set the designer fonts, so any property the traits set replaces
			// the designer's value.
			base.OnLoad (e);
			
			//ラベルのフォントを設定
			FieldLabelTraits fieldLabelTraits = new FieldLabelTraits();
			fieldLabelTraits.ApplyTo(this.equLabel);
			fieldLabelTraits.ApplyTo(this.variableLabel);
			fieldLabelTraits.ApplyTo(this.initialValueLabel);
			fieldLabelTraits.ApplyTo(this.toLabel);
			fieldLabelTraits.ApplyTo(this.terminateValueLabel);
			fieldLabelTraits.ApplyTo(this.stepLabel);
			fieldLabelTraits.ApplyTo(this.stepValueLabel);
			fieldLabelTraits.ApplyTo(this.forLabel);
		}

		/// <summary>
		/// Entering a field requests the box-select menu state with that field as the target, and
		/// the matching Leave handler requests the initial state again.
		/// </summary>
		private void variableComboBoxStringField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditVariousBoxSelectState, this.variableComboBoxStringField);
		}
		
		private void variableComboBoxStringField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditInitState, this.variableComboBoxStringField);
		}
		
		private void fromTextBoxNumericField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditVariousBoxSelectState, this.fromTextBoxNumericField);
		}
		
		private void fromTextBoxNumericField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditInitState, this.fromTextBoxNumericField);
		}
		
		private void toTextBoxNumericField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditVariousBoxSelectState, this.toTextBoxNumericField);
		}
		
		private void toTextBoxNumericField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditInitState, this.toTextBoxNumericField);
		}
		
		private void stepTextBoxNumericField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditVariousBoxSelectState, this.stepTextBoxNumericField);
		}
		
		private void stepTextBoxNumericField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(this.stateList.MenuEditInitState, this.stepTextBoxNumericField);
		}
		
		/// <summary>
		/// Passes the field itself as the IEditMenu target; with no subscribers, the request is
		/// dropped.
		/// </summary>
		private void changeMenu(int[] list, IEditMenu menu)
		{
			if(editMenuChangeRequest != null)
			{
				editMenuChangeRequest(list, menu);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <overloads>
		/// オーバーロードされています。
		/// </overloads>
		/// <param name="disposing">Dispose メソッドから呼び出された場合は true、ファイナライザから呼び出された場合は false。</param>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on the explicit Dispose path, not from the finalizer,
			// and base cleanup runs in both cases.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.equLabel = new System.Windows.Forms.Label();
            this.variableLabel = new System.Windows.Forms.Label();
            this.initialValueLabel = new System.Windows.Forms.Label();
            this.variableComboBoxStringField = new Agilent.BELDEREX.GuiModels.ComboBoxStringField();
            this.fromTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.toLabel = new System.Windows.Forms.Label();
            this.toTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.terminateValueLabel = new System.Windows.Forms.Label();
            this.stepLabel = new System.Windows.Forms.Label();
            this.stepTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.forLabel = new System.Windows.Forms.Label();
            this.stepValueLabel = new System.Windows.Forms.Label();
            this.basepanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // basepanel
            // 
            this.basepanel.BackColor = System.Drawing.Color.FromArgb(248, 247, 242);
            this.basepanel.Controls.Add(this.stepValueLabel);
            this.basepanel.Controls.Add(this.forLabel);
            this.basepanel.Controls.Add(this.stepTextBoxNumericField);
            this.basepanel.Controls.Add(this.stepLabel);
            this.basepanel.Controls.Add(this.terminateValueLabel);
            this.basepanel.Controls.Add(this.toTextBoxNumericField);
            this.basepanel.Controls.Add(this.toLabel);
            this.basepanel.Controls.Add(this.fromTextBoxNumericField);
            this.basepanel.Controls.Add(this.variableComboBoxStringField);
            this.basepanel.Controls.Add(this.initialValueLabel);
            this.basepanel.Controls.Add(this.variableLabel);
            this.basepanel.Controls.Add(this.equLabel);
            // 
            // label_Caption
            // 
            this.label_Caption.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
            this.label_Caption.Text = "";
            // 
            // equLabel
            // 
            this.equLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.equLabel.Location = new System.Drawing.Point(184, 40);
            this.equLabel.Name = "equLabel";
            this.equLabel.Size = new System.Drawing.Size(18, 22);
            this.equLabel.TabIndex = 12;
            this.equLabel.Text = "=";
            this.equLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // variableLabel
            // 
            this.variableLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.variableLabel.Location = new System.Drawing.Point(64, 16);
            this.variableLabel.Name = "variableLabel";
            this.variableLabel.Size = new System.Drawing.Size(72, 22);
            this.variableLabel.TabIndex = 14;
            this.variableLabel.Text = "Variable :";
            this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // initialValueLabel
            // 
            this.initialValueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.initialValueLabel.Location = new System.Drawing.Point(208, 16);
            this.initialValueLabel.Name = "initialValueLabel";
            this.initialValueLabel.Size = new System.Drawing.Size(115, 22);
            this.initialValueLabel.TabIndex = 15;
            this.initialValueLabel.Text = "Initial Value :";
            this.initialValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // variableComboBoxStringField
            // 
            this.variableComboBoxStringField.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.variableComboBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F);
            this.variableComboBoxStringField.Items = new object[0];
            this.variableComboBoxStringField.Location = new System.Drawing.Point(64, 40);
            this.variableComboBoxStringField.Name = "variableComboBoxStringField";
            this.variableComboBoxStringField.SelectedIndex = -1;
            this.variableComboBoxStringField.SelectionLength = 0;
            this.variableComboBoxStringField.SelectionOnly = false;
            this.variableComboBoxStringField.SelectionStart = 0;
            this.variableComboBoxStringField.Size = new System.Drawing.Size(112, 22);
            this.variableComboBoxStringField.TabIndex = 1;
            this.variableComboBoxStringField.Enter += new System.EventHandler(this.variableComboBoxStringField_Enter);
            this.variableComboBoxStringField.Leave += new System.EventHandler(this.variableComboBoxStringField_Leave);
            // 
            // fromTextBoxNumericField
            // 
            this.fromTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fromTextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fromTextBoxNumericField.Location = new System.Drawing.Point(208, 40);
            this.fromTextBoxNumericField.Name = "fromTextBoxNumericField";
            this.fromTextBoxNumericField.ReadOnly = false;
            this.fromTextBoxNumericField.Size = new System.Drawing.Size(192, 22);
            this.fromTextBoxNumericField.TabIndex = 2;
            this.fromTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.fromTextBoxNumericField.Enter += new System.EventHandler(this.fromTextBoxNumericField_Enter);
            this.fromTextBoxNumericField.Leave += new System.EventHandler(this.fromTextBoxNumericField_Leave);
            // 
            // toLabel
            // 
            this.toLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toLabel.Location = new System.Drawing.Point(416, 40);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(40, 22);
            this.toLabel.TabIndex = 18;
            this.toLabel.Text = "TO";
            this.toLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toTextBoxNumericField
            // 
            this.toTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.toTextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toTextBoxNumericField.Location = new System.Drawing.Point(464, 40);
            this.toTextBoxNumericField.Name = "toTextBoxNumericField";
            this.toTextBoxNumericField.ReadOnly = false;
            this.toTextBoxNumericField.Size = new System.Drawing.Size(192, 22);
            this.toTextBoxNumericField.TabIndex = 3;
            this.toTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.toTextBoxNumericField.Enter += new System.EventHandler(this.toTextBoxNumericField_Enter);
            this.toTextBoxNumericField.Leave += new System.EventHandler(this.toTextBoxNumericField_Leave);
            // 
            // terminateValueLabel
            // 
            this.terminateValueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.terminateValueLabel.Location = new System.Drawing.Point(464, 16);
            this.terminateValueLabel.Name = "terminateValueLabel";
            this.terminateValueLabel.Size = new System.Drawing.Size(154, 22);
            this.terminateValueLabel.TabIndex = 20;
            this.terminateValueLabel.Text = "Terminate Value :";
            this.terminateValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stepLabel
            // 
            this.stepLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.stepLabel.Location = new System.Drawing.Point(416, 96);
            this.stepLabel.Name = "stepLabel";
            this.stepLabel.Size = new System.Drawing.Size(48, 22);
            this.stepLabel.TabIndex = 21;
            this.stepLabel.Text = "STEP";
            this.stepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stepTextBoxNumericField
            // 
            this.stepTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.stepTextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.stepTextBoxNumericField.Location = new System.Drawing.Point(464, 96);
            this.stepTextBoxNumericField.Name = "stepTextBoxNumericField";
            this.stepTextBoxNumericField.ReadOnly = false;
            this.stepTextBoxNumericField.Size = new System.Drawing.Size(192, 22);
            this.stepTextBoxNumericField.TabIndex = 4;
            this.stepTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.stepTextBoxNumericField.Enter += new System.EventHandler(this.stepTextBoxNumericField_Enter);
            this.stepTextBoxNumericField.Leave += new System.EventHandler(this.stepTextBoxNumericField_Leave);
            // 
            // forLabel
            // 
            this.forLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.forLabel.Location = new System.Drawing.Point(16, 40);
            this.forLabel.Name = "forLabel";
            this.forLabel.Size = new System.Drawing.Size(46, 22);
            this.forLabel.TabIndex = 23;
            this.forLabel.Text = "FOR";
            this.forLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stepValueLabel
            // 
            this.stepValueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.stepValueLabel.Location = new System.Drawing.Point(464, 72);
            this.stepValueLabel.Name = "stepValueLabel";
            this.stepValueLabel.Size = new System.Drawing.Size(128, 22);
            this.stepValueLabel.TabIndex = 24;
            this.stepValueLabel.Text = "Step Value :";
            this.stepValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ForSubblockEditorControl
            // 
            this.Caption = "";
            this.Name = "ForSubblockEditorControl";
            this.basepanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
