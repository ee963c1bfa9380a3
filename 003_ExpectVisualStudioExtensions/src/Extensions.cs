/*
 * Declares contracts shared across the extension: a package interface that hands out services by
 * type, enums that classify what an item or selection resolves to, and a COM-visible service
 * interface for the current file, selection, configuration and IntelliSense declarations.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Expect.Core.Config;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions
{
	public interface IExpectPackage : IVsPackage
	{
		object GetVSService(Type t);
	}

	public enum FixtureResolutionKind
	{
		/// <summary>
		/// None is zero, so it is the default of an unset field of this type.
		/// </summary>
		None = 0,

		Unknown,

		Description,

		BlocDefinition,

		// this is a reference to an actual class
		Class,

		Method,

		MethodWithFixtureData
	}
	public enum FixtureResolutionTarget
	{
		/// <summary>
		/// None is zero here too, so an unset target reads as None.
		/// </summary>
		None = 0,

		Unknown,

		Container,

		Specification
	}
	internal enum DbgViewCodeJumpStyle
	{
		Automatic,

		Autodetect,

		Class_1,

		Class_12,

		Class_2,

		Class_23,

		Class_3,

		Class_34,

		Class_4,

		Class_45,

		Class_5,

		Class_56
	}

	/// <summary>
	/// The fixed GUID gives this interface a stable COM identity.
	/// </summary>
	[GuidAttribute("D1669EA8-AD93-4E3F-A9B2-846796A8C9F1")]
	public interface IExpectVSService
	{
		void ClearCurrentItem(string newselectedfile);

		ExpectItemResolution GetCurrentItemResolution();

		SelectionResolution GetCurrentSelectionResolution();

		SelectionResolution GetResolutionForLine(int linenumber);

		ExpectConfigurationSection GetConfigurationFor(Project project);

		string CurrentFile();

		void ExpectFileLoaded(string filename);

		System.Collections.Generic.List<Declaration> GetIntellisenseDeclarations();
		void UpdateClassMap(string filename);

		event EventHandler OnSelectedFileChanged;
	}
}
