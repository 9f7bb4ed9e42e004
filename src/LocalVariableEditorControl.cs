/*
 * Provides WinForms panels and helper objects for editing and inspecting script variables. Each
 * text or combo field is driven through its Coordinator: a proxy supplies and receives the value,
 * and the itemizer and messenger are pushed into every coordinator. ChannelVariableEditorControl
 * turns focus entering or leaving a field into edit-menu change requests, and
 * ChannelVariableEditorProvider re-raises those requests from every editor it creates.
 * VariableInspector picks a variable by label from a chain of pools and binds that name to a combo
 * box. ChannelVariableInspector adds a disabled descriptor field that shows the variable's value.
 * A subclass must assign control before calling SetProxies, SetItemizer, SetMessenger,
 * ValidateField or RestoreField.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.Scripting.ServiceInterface;
using API = Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// The layout is built by the designer in the constructor, and OnLoad later applies shared
	/// field-set and label traits, so whatever the traits set wins over the designer values.
	/// </summary>
	public class LocalVariableEditorControl : System.Windows.Forms.UserControl, Agilent.BELDEREX.GuiModels.IItemizing, Agilent.BELDEREX.GuiModels.IMessaging
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These fields are protected so a subclass's InitializeComponent can move and re-handle
		/// the controls that this class creates.
		/// </summary>
		protected Panel basepanel;
		protected TextBoxStringField descriptionTextBoxStringField;
		protected Label descriptionLabel;
		protected TextBoxStringField nameTextBoxStringField;
		protected Label nameLabel;

		public LocalVariableEditorControl()
		{

			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// Focus goes to the name field as soon as the window handle exists, so the control
			// opens ready for typing a name.
			this.HandleCreated += new EventHandler(LocalVariableEditorControl_HandleCreated);
		}	  

		/// <summary>
		/// The coordinator reads and writes the name through this proxy. Setting a new proxy
		/// replaces the old one.
		/// </summary>
		public void SetNameFieldProxy(StringProxy proxy)
		{
			this.nameTextBoxStringField.Coordinator.Proxy = proxy;
		}

		public void SetDescriptionFieldProxy(StringProxy proxy)
		{
			this.descriptionTextBoxStringField.Coordinator.Proxy = proxy;
		}

		/// <summary>
		/// Both fields share one itemizer. The method is virtual so a subclass with more fields can
		/// extend it.
		/// </summary>
		public virtual void SetItemizer(IItemizer itemizer)
		{
			nameTextBoxStringField.Coordinator.Itemizer = itemizer;
			descriptionTextBoxStringField.Coordinator.Itemizer = itemizer;
		}

		public virtual void SetMessenger(IMessenger messenger)
		{
			nameTextBoxStringField.Coordinator.Messenger = messenger;
			descriptionTextBoxStringField.Coordinator.Messenger = messenger;
		}

		/// <summary>
		/// base.OnLoad runs first, so Load handlers run before the traits are applied.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			API.FieldSetTraits basePanelTraits = new API.FieldSetTraits();	
			basePanelTraits.ApplyTo(this.basepanel);

			API.FieldLabelTraits basePanelLabelTraits = new API.FieldLabelTraits();			
			basePanelLabelTraits.ApplyTo(this.descriptionLabel);
			basePanelLabelTraits.ApplyTo(this.nameLabel);
		}

		/// <summary>
		/// Focus given to the control itself is redirected to the name field.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			this.nameTextBoxStringField.Coordinator.FocusField();
		}

		private void LocalVariableEditorControl_HandleCreated(object sender, System.EventArgs e)
		{
			this.nameTextBoxStringField.Coordinator.FocusField();	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.basepanel = new System.Windows.Forms.Panel();
			this.descriptionTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringField();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.nameTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringField();
			this.nameLabel = new System.Windows.Forms.Label();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FloralWhite;
			this.basepanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.basepanel.Controls.Add(this.descriptionTextBoxStringField);
			this.basepanel.Controls.Add(this.descriptionLabel);
			this.basepanel.Controls.Add(this.nameTextBoxStringField);
			this.basepanel.Controls.Add(this.nameLabel);
			this.basepanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basepanel.Location = new System.Drawing.Point(0, 0);
			this.basepanel.Name = "basepanel";
			this.basepanel.Size = new System.Drawing.Size(677, 40);
			this.basepanel.TabIndex = 0;
			// 
			// descriptionTextBoxStringField
			// 
			this.descriptionTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.descriptionTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.descriptionTextBoxStringField.Location = new System.Drawing.Point(400, 8);
			this.descriptionTextBoxStringField.Name = "descriptionTextBoxStringField";
			this.descriptionTextBoxStringField.ReadOnly = false;
			this.descriptionTextBoxStringField.Size = new System.Drawing.Size(240, 20);
			this.descriptionTextBoxStringField.TabIndex = 3;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.descriptionLabel.Location = new System.Drawing.Point(288, 7);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(106, 22);
			this.descriptionLabel.TabIndex = 13;
			this.descriptionLabel.Text = "Description :";
			this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// nameTextBoxStringField
			//
			this.nameTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.nameTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.nameTextBoxStringField.Location = new System.Drawing.Point(80, 8);
			this.nameTextBoxStringField.Name = "nameTextBoxStringField";
			this.nameTextBoxStringField.ReadOnly = false;
			this.nameTextBoxStringField.Size = new System.Drawing.Size(96, 22);
			this.nameTextBoxStringField.TabIndex = 1;
			//			
			//nameLabel
			//
			this.nameLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(8, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(66, 22);
			this.nameLabel.TabIndex = 11;
			this.nameLabel.Text = "Name :";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LocalVariableEditorControl
			// 
			this.Controls.Add(this.basepanel);
			this.Name = "LocalVariableEditorControl";
			this.Size = new System.Drawing.Size(677, 40);
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}


	/// <summary>
	/// This constructor runs after the base constructor, so its InitializeComponent only adjusts
	/// controls that already exist. It moves them, recolours the panel and hooks Enter and Leave on
	/// both fields.
	/// </summary>
	public class ChannelVariableEditorControl : LocalVariableEditorControl
	{
		/// <summary>
		/// Raised with a menu-state array and the field, acting as API.IEditMenu, that gained or
		/// lost focus.
		/// </summary>
		public event API.EditMenuChangeRequestEventHandler EditMenuChangeRequest ;
		private MenuStateList stateList = new MenuStateList();
		private System.ComponentModel.IContainer components;

		public ChannelVariableEditorControl()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}	    

		/// <summary>
		/// Entering a field requests the text-box-select menu state for that field. Leaving it
		/// requests the initial state.
		/// </summary>
		private void nameTextBoxStringField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(stateList.MenuEditTextBoxSelectState,this.nameTextBoxStringField);
		}

		private void nameTextBoxStringField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(stateList.MenuEditInitState,this.nameTextBoxStringField);
		}

		private void descriptionTextBoxStringField_Enter(object sender, System.EventArgs e)
		{
			changeMenu(stateList.MenuEditTextBoxSelectState, this.descriptionTextBoxStringField);
		}

		private void descriptionTextBoxStringField_Leave(object sender, System.EventArgs e)
		{
			changeMenu(stateList.MenuEditInitState, this.descriptionTextBoxStringField);
		}


		/// <summary>
		/// With no subscribers the request is dropped.
		/// </summary>
		private void changeMenu(int[] list, API.IEditMenu menu)
		{
			if (EditMenuChangeRequest != null)
				EditMenuChangeRequest(list, menu);
		}


		/// <summary>
		/// This components field is separate from the base class's private one. Each level disposes
		/// its own before calling base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			// 
			// descriptionTextBoxStringField
			// 
			this.descriptionTextBoxStringField.Location = new System.Drawing.Point(450, 7);
			this.descriptionTextBoxStringField.Size = new System.Drawing.Size(217, 22);
			this.descriptionTextBoxStringField.Enter += new System.EventHandler(this.descriptionTextBoxStringField_Enter);
			this.descriptionTextBoxStringField.Leave += new System.EventHandler(this.descriptionTextBoxStringField_Leave);
			//
			// descriptionLabel
			//
			this.descriptionLabel.Location = new System.Drawing.Point(337, 7);
			this.descriptionLabel.Size = new System.Drawing.Size(108, 22);
			//
			// nameTextBoxStringField
			//
			this.nameTextBoxStringField.Location = new System.Drawing.Point(70, 8);
			this.nameTextBoxStringField.Enter += new System.EventHandler(this.nameTextBoxStringField_Enter);
			this.nameTextBoxStringField.Leave += new System.EventHandler(this.nameTextBoxStringField_Leave);
			//			
			//nameLabel
			//
			this.nameLabel.Location = new System.Drawing.Point(2, 8);
			this.nameLabel.Size = new System.Drawing.Size(63, 22);
			// 
			// ChannelVariableEditorControl
			// 
			this.Name = "ChannelVariableEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// A provider reports through Test whether it handles a target, builds the GUI mediator in
	/// Create, and names it in GetCaption. The caption constants are shared by the concrete
	/// providers.
	/// </summary>
	public abstract class LocalVariableEditorProvider : API.IObjectGuiMediatorProvider
	{
		protected const string numericVariableCaption = "Numeric Variable";
		protected const string vectorVariableCaption = "Vector Variable";
		protected const string stringVariableCaption = "String Variable";
		protected const string channelVariableCaption = "Module Variable";
		
		public abstract bool Test(object target);
		public abstract API.IObjectGuiMediator Create(object target) ;
		public abstract string GetCaption(object target) ;
	}

	public class ChannelVariableEditorProvider : LocalVariableEditorProvider 
	{
		public event API.EditMenuChangeRequestEventHandler EditMenuChangeRequest ;

		public ChannelVariableEditorProvider()
		{}

		/// <summary>
		/// True for channel variable definitions. Create casts its target to
		/// ILocalVariableDefinition, so a target of another type throws InvalidCastException.
		/// </summary>
		public override bool Test(object target)
		{
			return target is IChannelVariableDefinition ; 
		}

		public override API.IObjectGuiMediator Create(object target) 
		{
			ChannelVariableEditor editor = new ChannelVariableEditor((ILocalVariableDefinition) target) ;
			// Every created editor forwards its menu requests through this provider's event, so
			// one subscription on the provider covers all editors.
			editor.EditMenuChangeRequest += new API.EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
			return editor ;
		}

		/// <summary>
		/// The caption does not depend on the target.
		/// </summary>
		public override string GetCaption(object target) 
		{
			return channelVariableCaption ;
		}
		
		private void editor_EditMenuChangeRequest(int[] list, API.IEditMenu menu)
		{			
			if (this.EditMenuChangeRequest != null)
				this.EditMenuChangeRequest(list,menu);
		}
	}

	/// <summary>
	/// A subclass constructor must set control and then call SetProxies. SetItemizer, SetMessenger,
	/// ValidateField and RestoreField use control without a null check.
	/// </summary>
	public abstract class VariableInspector : SingleAutoRefHolder, IItemizing, IMessaging
	{
		protected IIdentifiableScriptObjectPool pool;
		protected VariableInspectorControl control;

		/// <summary>
		/// Label of the selected variable. Variable looks it up in the pool by this name.
		/// </summary>
		private string variableName;
		private StringProxy variableProxy;

		protected IItemizer itemizer;
		protected IMessenger messenger;

		/// <summary>
		/// Backing delegate for ValueFieldChanged. It is protected so subclasses can raise it.
		/// </summary>
		protected EventHandler valueFieldChanged;


		public abstract void RedrawValueField() ;
		protected abstract void OnVariableChanged();

		/// <summary>
		/// The first name from enumName becomes the selection. Example: pool labels [a, b] with
		/// parent labels [b, c] give [a, b, c], so "a" is selected. An empty chain gives
		/// String.Empty. This runs before any subclass constructor body, so control is still null
		/// here.
		/// </summary>
		public VariableInspector(IIdentifiableScriptObjectPool initPool) : base(initPool)
		{
			pool = initPool;

			string[] allNames= this.enumName();

			if (allNames.Length>0)
			{
				this.variableName = allNames[0];
			}
			else
			{
				this.variableName = String.Empty;
			}

		}

		public VariableInspectorControl InspectorControl
		{
			get	{ return control; }
		}

		public IIdentifiableScriptObjectPool Pool
		{
			set 
			{ 
				// The field is assigned and the new pool is passed to RenewAutoRef. Then the value
				// field is redrawn and the name proxy is told its candidates changed, so the name
				// list is rebuilt from the new pool chain. variableName is kept as it is.
				this.RenewAutoRef(pool = value) ;
				this.RedrawValueField();
			
				if (variableProxy != null)  ((IStringProxyManip) variableProxy).AssertCandidatesChange() ;			
			} 
			get { return pool; }
		}

		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;
			control.SetItemizer(itemizer);
		}

		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;
			control.SetMessenger(messenger);
		}

		public event EventHandler ValueFieldChanged
		{
			add
			{
				valueFieldChanged += value;
			}
			remove
			{
				valueFieldChanged -= value;
			}
		}		

		public void ValidateField()
		{
			control.ValidateField();
		}

		public void RestoreField()
		{
			control.RestoreField();
		}

		/// <summary>
		/// The name field reaches variableName only through the delegates setName, getName and
		/// enumName. An override must call this base first, as ChannelVariableInspector does.
		/// </summary>
		protected virtual void SetProxies()
		{
			this.variableProxy = new StringProxy(setName,getName,null,null,enumName);
			control.SetNameFieldProxy(variableProxy);	
		}

		/// <summary>
		/// Null when there is no pool. Otherwise the object is cast to IVariable, which throws if
		/// the object is of another type.
		/// </summary>
		protected IVariable Variable 
		{
			get 
			{ 
				if (pool != null ) return (IVariable) pool.QueryObject(this.variableName); 
				return null ; 
			}
		}

		/// <summary>
		/// Setting the same name does nothing. Only a real change triggers OnVariableChanged.
		/// </summary>
		private void setName(string name)
		{
			if (this.variableName != name)
			{
				this.variableName = name;
				this.OnVariableChanged();
			}
		}

		private string getName()
		{
			return this.variableName;
		}

		/// <summary>
		/// Walks from this pool through Parent until null and adds each label once, in first-seen
		/// order, so inner pools come first. With no pool the result is empty. ArrayList.Contains
		/// is linear, so the cost grows with the square of the label count.
		/// </summary>
		private string[] enumName()
		{
			ArrayList nameList = new ArrayList();
			for (IIdentifiableScriptObjectPool pool = this.pool ; pool != null ; pool=pool.Parent)
			{
				for (int i = 0; i < pool.Count ; i++)
				{
					if (!nameList.Contains(pool[i].Label))
						nameList.Add(pool[i].Label);
				}
			}

			return (string[]) nameList.ToArray(typeof(string)) ;
		}
	}


	public class ChannelVariableInspector : VariableInspector
	{
		private DescriptorProxy valueProxy;

		/// <summary>
		/// The control is created before SetProxies, because the override casts control to
		/// ChannelVariableInspectorControl.
		/// </summary>
		public ChannelVariableInspector(Agilent.BELDEREX.Scripting.ServiceInterface.IIdentifiableScriptObjectPool initTarget) : base(initTarget)
		{
			this.control = new ChannelVariableInspectorControl();
			SetProxies();
		}

		public override void RedrawValueField()
		{
			((IDescriptorProxyManip) this.valueProxy).AssertValueChange();;
		}

		protected override void SetProxies()
		{
			base.SetProxies();
			// Only getValue and getValueScript are supplied, and the field is disabled, so the
			// value is shown but cannot be edited.
			this.valueProxy = new DescriptorProxy(null,getValue,null,getValueScript,null);
			ChannelVariableInspectorControl ctrl = (ChannelVariableInspectorControl) this.control ;
			ctrl.SetValueFieldProxy(valueProxy);
			ctrl.ValueFieldControlEnabled = false ;
		}

		/// <summary>
		/// After a name change, both the shown value and the candidate list are re-asserted.
		/// </summary>
		protected override void OnVariableChanged()
		{
			IDescriptorProxyManip dpm = (IDescriptorProxyManip) valueProxy ;
			dpm.AssertValueChange();
			dpm.AssertCandidatesChange();
		}

		/// <summary>
		/// Assumes Variable is non-null. Its Obj is cast to IDescriptor.
		/// </summary>
		private IDescriptor getValue()
		{
			ChannelVariableInspectorControl ctrl = (ChannelVariableInspectorControl) this.control ;
			return (IDescriptor) Variable.Obj;
		}

		/// <summary>
		/// Returns placeholder text when no variable has the current name, or when its descriptor
		/// has an empty Name. Otherwise it returns null.
		/// </summary>
		private string getValueScript()
		{
			if (this.Variable == null)
			{
				ChannelVariableInspectorControl ctrl = (ChannelVariableInspectorControl) this.control ;
				return "Not Defined" ;
			}

			IDescriptor descriptor = (IDescriptor) this.Variable.Obj;

			if (descriptor.Name == String.Empty)
			{
				ChannelVariableInspectorControl ctrl = (ChannelVariableInspectorControl) this.control ;
				return "Not Iniitalized";
			}

			return null;
		}
	}

	public class VariableInspectorControl : System.Windows.Forms.UserControl, IItemizing, IMessaging
	{
		private System.ComponentModel.Container components = null;

		protected System.Windows.Forms.Panel basepanel;
		protected System.Windows.Forms.Label variableLabel;
		protected ComboBoxStringField variableComboBoxStringField;

		public VariableInspectorControl()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// Focuses the variable combo box once the handle exists.
			this.HandleCreated += new EventHandler(LocalVariableEditorControl_HandleCreated);
		}	       

		public void SetNameFieldProxy(StringProxy proxy)
		{
			this.variableComboBoxStringField.Coordinator.Proxy = proxy;
		}


		public virtual void SetItemizer(IItemizer itemizer)
		{
			this.variableComboBoxStringField.Coordinator.Itemizer = itemizer;
		}

		public virtual void SetMessenger(IMessenger messenger)
		{
			this.variableComboBoxStringField.Coordinator.Messenger = messenger;
		}

		public virtual void ValidateField()
		{
			this.variableComboBoxStringField.Coordinator.ValidateField();
		}

		/// <summary>
		/// Makes the field re-read the current name from the proxy. SetNameFieldProxy must have
		/// been called first.
		/// </summary>
		public virtual void RestoreField()
		{
			((IStringProxyManip) this.variableComboBoxStringField.Coordinator.Proxy).AssertValueChange();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			API.FieldSetTraits basePanelTraits = new API.FieldSetTraits() ;	
			basePanelTraits.ApplyTo(this.basepanel);

			API.FieldLabelTraits basePanelLabelTraits = new API.FieldLabelTraits() ;			
			basePanelLabelTraits.ApplyTo(this.variableLabel);
		}

		private void LocalVariableEditorControl_HandleCreated(object sender, System.EventArgs e)
		{
			this.variableComboBoxStringField.Coordinator.FocusField();	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.basepanel = new System.Windows.Forms.Panel();
			this.variableComboBoxStringField = new Agilent.BELDEREX.GuiModels.ComboBoxStringField();
			this.variableLabel = new System.Windows.Forms.Label();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FloralWhite;
			this.basepanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.basepanel.Controls.Add(this.variableComboBoxStringField);
			this.basepanel.Controls.Add(this.variableLabel);
			this.basepanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basepanel.Location = new System.Drawing.Point(0, 0);
			this.basepanel.Name = "basepanel";
			this.basepanel.Size = new System.Drawing.Size(677, 40);
			this.basepanel.TabIndex = 0;
			// 
			// variableComboBoxStringField
			// 
			this.variableComboBoxStringField.DrawMode = System.Windows.Forms.DrawMode.Normal;
			this.variableComboBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F);
			this.variableComboBoxStringField.Items = new object[0];
			this.variableComboBoxStringField.Location = new System.Drawing.Point(86, 8);
			this.variableComboBoxStringField.Name = "variableComboBoxStringField";
			this.variableComboBoxStringField.SelectedIndex = -1;
			this.variableComboBoxStringField.SelectionLength = 0;
			this.variableComboBoxStringField.SelectionOnly = false;
			this.variableComboBoxStringField.SelectionStart = 0;
			this.variableComboBoxStringField.Size = new System.Drawing.Size(112, 22);
			this.variableComboBoxStringField.TabIndex = 16;
			// 
			// variableLabel
			// 
			this.variableLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.variableLabel.Location = new System.Drawing.Point(8, 8);
			this.variableLabel.Name = "variableLabel";
			this.variableLabel.Size = new System.Drawing.Size(72, 22);
			this.variableLabel.TabIndex = 15;
			this.variableLabel.Text = "Variable :";
			this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// VariableInspectorControl
			// 
			this.Controls.Add(this.basepanel);
			this.Name = "VariableInspectorControl";
			this.Size = new System.Drawing.Size(677, 40);
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// Adds a value label and a descriptor combo box beside the variable field. Each SetChildIndex
	/// call moves a control to index 0, so the final order is value combo, value label, variable
	/// label, variable combo.
	/// </summary>
	public class ChannelVariableInspectorControl : VariableInspectorControl
	{
		protected Label valueLabel;
		private ComboBoxDescriptorField valueComboBoxDescriptorField;
		private System.ComponentModel.IContainer components;

		public ChannelVariableInspectorControl()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}	        

		public void SetValueFieldProxy(DescriptorProxy proxy)
		{
			this.valueComboBoxDescriptorField.Coordinator.Proxy = proxy;
		}

		/// <summary>
		/// Passes straight through to the value field's coordinator.
		/// </summary>
		public bool ValueFieldControlEnabled
		{
			get { return this.valueComboBoxDescriptorField.Coordinator.FieldEnabled ; }
			set { this.valueComboBoxDescriptorField.Coordinator.FieldEnabled = value ; }
		}

		/// <summary>
		/// The base is called first, so both combo fields get the same itemizer. SetMessenger
		/// follows the same pattern.
		/// </summary>
		public override void SetItemizer(IItemizer itemizer)
		{
			base.SetItemizer(itemizer);
			this.valueComboBoxDescriptorField.Coordinator.Itemizer = itemizer;
		}

		public override void SetMessenger(IMessenger messenger)
		{
			base.SetMessenger(messenger);
			this.valueComboBoxDescriptorField.Coordinator.Messenger = messenger;
		}

		/// <summary>
		/// The variable name is validated before the value field.
		/// </summary>
		public override void ValidateField()
		{
			base.ValidateField();
			this.valueComboBoxDescriptorField.Coordinator.ValidateField();		
		}

		/// <summary>
		/// The base applies the panel and variable-label traits. This adds the label traits to
		/// valueLabel.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			API.FieldLabelTraits labelTraits = new API.FieldLabelTraits() ;			
			labelTraits.ApplyTo(this.valueLabel);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueComboBoxDescriptorField = new Agilent.BELDEREX.GuiModels.ComboBoxDescriptorField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
			this.basepanel.Controls.Add(this.valueComboBoxDescriptorField);
			this.basepanel.Controls.Add(this.valueLabel);
			this.basepanel.Controls.SetChildIndex(this.variableComboBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.variableLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueComboBoxDescriptorField, 0);
			// 
			// valueLabel
			// 
			this.valueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.valueLabel.Location = new System.Drawing.Point(216, 8);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(62, 22);
			this.valueLabel.TabIndex = 17;
			this.valueLabel.Text = "Value :";
			this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueComboBoxDescriptorField
			// 
			this.valueComboBoxDescriptorField.DrawMode = System.Windows.Forms.DrawMode.Normal;
			this.valueComboBoxDescriptorField.Font = new System.Drawing.Font("Tahoma", 9F);
			this.valueComboBoxDescriptorField.Items = new object[0];
			this.valueComboBoxDescriptorField.Location = new System.Drawing.Point(284, 8);
			this.valueComboBoxDescriptorField.Name = "valueComboBoxDescriptorField";
			this.valueComboBoxDescriptorField.SelectedIndex = -1;
			this.valueComboBoxDescriptorField.SelectionLength = 0;
			this.valueComboBoxDescriptorField.SelectionOnly = false;
			this.valueComboBoxDescriptorField.SelectionStart = 0;
			this.valueComboBoxDescriptorField.Size = new System.Drawing.Size(368, 22);
			this.valueComboBoxDescriptorField.TabIndex = 18;
			// 
			// ChannelVariableInspectorControl
			// 
			this.Name = "ChannelVariableInspectorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
