/*
 * Extends the base variable inspector panel with a value label and a value text field, and exposes
 * that field's coordinator: its proxy, itemizer, messenger and FieldEnabled flag. ValidateField
 * and RestoreField first run the base behaviour and then extend it to the value field.
 */
using Agilent.BELDEREX.GuiModels;
using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.BELDEREX.Nls;
using System.ComponentModel;

namespace Agilent.BELDEREX.Scripting.Operation
{

   
   public class StringVariableInspectorControl : VariableInspectorControl
   {
       private IContainer components;

       #region form controls

       protected Label valueLabel;
       private TextBoxStringField valueTextBoxStringField;
       #endregion

       public StringVariableInspectorControl()
       {
           InitializeComponent();
       }

       public void SetValueFieldProxy(StringProxy proxy)
       {
           valueTextBoxStringField.Coordinator.Proxy = proxy;
       }

      /// <summary>
      /// StringVariableInspector turns this off when no variable exists, which blocks its setValue
      /// writes.
      /// </summary>
      public bool ValueFieldControlEnabled
     {
         get
         {
             return valueTextBoxStringField.Coordinator.FieldEnabled;
         }
         set
         {
             valueTextBoxStringField.Coordinator.FieldEnabled = value;
         }
     }

      public override void SetItemizer(IItemizer itemizer)
      {
          base.SetItemizer(itemizer);
          valueTextBoxStringField.Coordinator.Itemizer = itemizer;
      }


      public override void SetMessenger(IMessenger messenger)
      {
          base.SetMessenger(messenger);
          valueTextBoxStringField.Coordinator.Messenger = messenger;
      }

      public override void ValidateField()
      {
          base.ValidateField();
          valueTextBoxStringField.Coordinator.ValidateField();
      }

      /// <summary>
      /// After the base restore, a value change is signalled through the field's proxy; the cast
      /// throws unless that proxy implements IStringProxyManip.
      /// </summary>
      public override void RestoreField()
      {
          base.RestoreField();
          ((IStringProxyManip)valueTextBoxStringField.Coordinator.Proxy).AssertValueChange();
      }

      #region Component hanlding
      protected override void OnLoad(EventArgs e)
      {
          base.OnLoad(e);
          FieldLabelTraits ft = new FieldLabelTraits();
          ft.ApplyTo(valueLabel);
      }
      #endregion

      #region form designer stuffs
      protected override void Dispose(bool disposing)
      {
          if (disposing && (components != null))
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      /// <summary>
      /// Places the value label at x 216 and a 368-wide value field at x 284, after the inherited
      /// variable combo box at x 86.
      /// </summary>
      private void InitializeComponent()
      {
          this.valueLabel = new System.Windows.Forms.Label();
          this.valueTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringField();
          this.basepanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // basepanel
          // 
          this.basepanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(247)))), ((int)(((byte)(242)))));
          this.basepanel.Controls.Add(this.valueTextBoxStringField);
          this.basepanel.Controls.Add(this.valueLabel);
          this.basepanel.Controls.SetChildIndex(this.variableComboBoxStringField, 0);
          this.basepanel.Controls.SetChildIndex(this.variableLabel, 0);
          this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
          this.basepanel.Controls.SetChildIndex(this.valueTextBoxStringField, 0);
          //
          //variableLabel
          //
          this.variableLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
          this.variableLabel.Text = "Variable :";
          this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          //
          //variableComboBoxStringField
          //
          this.variableComboBoxStringField.Location = new System.Drawing.Point(86, 8);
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
          // valueTextBoxStringField
          // 
          this.valueTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.valueTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
          this.valueTextBoxStringField.Location = new System.Drawing.Point(284, 8);
          this.valueTextBoxStringField.Name = "valueTextBoxStringField";
          this.valueTextBoxStringField.ReadOnly = false;
          this.valueTextBoxStringField.Size = new System.Drawing.Size(368, 22);
          this.valueTextBoxStringField.TabIndex = 18;
          // 
          // StringVariableInspectorControl
          // 
          this.Name = "StringVariableInspectorControl";
          this.basepanel.ResumeLayout(false);
          this.ResumeLayout(false);
      }
      #endregion
   }
}
