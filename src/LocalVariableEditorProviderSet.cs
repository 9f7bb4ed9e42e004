/*
 * Keeps an ordered list of local-variable editor providers and answers for the whole list: whether
 * any provider accepts a target, which provider is the first to accept it, and the mediator or
 * caption that provider gives. Find is the point where a matching provider's EditMenuChangeRequest
 * is hooked to this set, so requests from providers reach subscribers of the set's own
 * EditMenuChangeRequest only after Find has returned that provider once. Create and GetCaption
 * both run Test first and then Find, so each provider's Test can run twice per call.
 */
using System;
using System.Collections;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class LocalVariableEditorProviderSet : IObjectGuiMediatorProviderSet
	{
		public LocalVariableEditorProviderSet()
		{
			// Insertion order is the precedence order, because Test and Find stop at the first
			// provider that accepts the target.
			this.providerList = new System.Collections.ArrayList();
		}

		public int Count
		{
			get
			{
				return this.providerList.Count;
			}
		}

		public void Add(LocalVariableEditorProvider editorProvider)
		{
			this.providerList.Add(editorProvider);
		}

		/// <summary>
		/// Returns true at the first accepting provider; an empty list returns false.
		/// </summary>
		public bool Test(object target)
		{
			for(int ci=0; ci<this.providerList.Count; ci++)
			{
				LocalVariableEditorProvider provider = (LocalVariableEditorProvider)this.providerList[ci];
				if(provider.Test(target))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first accepting provider, or null when none accepts.
		/// </summary>
		public IObjectGuiMediatorProvider Find(Object target)
		{
			for(int ci=0; ci<this.providerList.Count; ci++)
			{
				LocalVariableEditorProvider provider = (LocalVariableEditorProvider)this.providerList[ci];
				if(provider.Test(target))
				{
					// Removing the handler before adding it keeps a single subscription per
					// provider however often Find returns it, since removing a handler that is not
					// attached changes nothing.
					if(provider is NumericVariableEditorProvider)
					{	// セットメニュー要求イベント
						((NumericVariableEditorProvider)provider).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
						((NumericVariableEditorProvider)provider).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
					}
					if(provider is VectorDataVariableEditorProvider)
					{	// セットメニュー要求イベント
						((VectorDataVariableEditorProvider)provider).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
						((VectorDataVariableEditorProvider)provider).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
					}
					if(provider is StringVariableEditorProvider)
					{	// セットメニュー要求イベント
						((StringVariableEditorProvider)provider).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
						((StringVariableEditorProvider)provider).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
					}
					if(provider is ChannelVariableEditorProvider)
					{	// セットメニュー要求イベント
						((ChannelVariableEditorProvider)provider).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
						((ChannelVariableEditorProvider)provider).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.LocalVariableEditorProviderSet_EditMenuChangeRequest);
					}
					return provider;
				}
			}
			return null;
		}

        public IObjectGuiMediator Create(object target)
		{
			// The Test guard means Find has a match, so the cast and provider.Create are not
			// reached with null; with no match the result is null.
			if(Test(target))
			{
				LocalVariableEditorProvider provider = (LocalVariableEditorProvider)Find(target);
				IObjectGuiMediator mediator = provider.Create(target);
				return mediator;
			}
			return null;
		}

		public string GetCaption(object target)
		{
			if(Test(target))
			{
				LocalVariableEditorProvider provider = (LocalVariableEditorProvider)Find(target);
				return provider.GetCaption(target);
			}
			// An empty string, not null, signals that no provider accepts the target.
			return "";
		}

		/// <summary>
		/// Subscribers here receive the requests relayed from every provider that Find has
		/// returned.
		/// </summary>
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{	// セットメニュー要求イベント
			add
			{
				this.editMenuChangeRequest = (EditMenuChangeRequestEventHandler)System.Delegate.Combine(this.editMenuChangeRequest, value);
			}
			remove
			{
				this.editMenuChangeRequest = (EditMenuChangeRequestEventHandler)System.Delegate.Remove(this.editMenuChangeRequest, value);
			}
		}
		private void LocalVariableEditorProviderSet_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{	// 各バリアブルエディタプロバイダーを経由
			// A request is dropped when nothing has subscribed to the set.
			if(this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}
		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

		private ArrayList providerList;
	}
}
