// STAND-IN: the Xt module host's framework contracts, written from the module's callers.
using System;
using System.Windows.Forms;

namespace DortaTro.XtFramework
{
	/// <summary>A module the host shows and switches between.</summary>
	public interface IXtModule
	{
		Control Control { get; }
		string Title { get; }
		void InitializeModule();
		void Activate();
		void Deactivate();
	}

	/// <summary>A module with its own menu strip, shown while it is active.</summary>
	public interface IXtMenuProvider
	{
		MenuStrip MenuStrip { get; }
	}

	/// <summary>A module that may refuse a switch to or from it.</summary>
	public interface IXtSwitchingRestrictor
	{
		bool CanAllowActivation(IXtModule sourceModule, IXtModule targetModule);
	}

	/// <summary>The host: which module is active, and switching to another.</summary>
	public interface IXtModuleHost
	{
		IXtModule ActiveModule { get; }
		bool ActivateModule(IXtModule module);
	}

	/// <summary>Hands out the host's services by type; null for a service it does not have.</summary>
	public interface IXtServiceBroker
	{
		object GetService(Type serviceType);
	}

	/// <summary>Answers whether a feature is licensed, signing the caller's challenge.</summary>
	public interface IXtAuthorization
	{
		IXtAuthenticationToken IsFeatureAuthorized(string featureName, Version version, string challenge);
	}

	/// <summary>The answer of IXtAuthorization.</summary>
	public interface IXtAuthenticationToken
	{
		string authenticationSignature { get; }
	}
}
