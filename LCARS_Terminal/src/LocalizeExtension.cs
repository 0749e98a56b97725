using System;
using System.Globalization;
using System.Windows.Markup;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;

namespace LCARS_Terminal
{
	/// <summary>
	///     Object with sole purpose of handling retrieval of localized strings.
	/// </summary>
	public class LocalizeExtension
	{
		/// <summary>
		///     Resource extension to append, if necessary.
		/// </summary>
		public const string RESOURCE_EXTENSION = ".Resources";
		/// <summary>
		///     Local constant for '.resources' extension.
		/// </summary>
		private const string RESOURCEFILE_EXTENSION = ".resources";
		/// <summary>
		///     Local constant for '.resx' extension.
		/// </summary>
		private const string RESXFILE_EXTENSION = ".resx";
		/// <summary>
		///     A map of resource managers
		/// </summary>
		private static readonly IDictionary<string, ResourceManager>
			RESOURCE_MANAGER_CACHE = new Dictionary<string, ResourceManager>();
		/// <summary>
		///     The assemblies whose resources have already been registered.
		/// </summary>
		private static readonly HashSet<Assembly>
			KNOWN_ASSEMBLIES = new HashSet<Assembly>();

		/// <summary>
		///     The key used to get a value from the resources.
		/// </summary>
		private string key;
		/// <summary>
		/// The name of the resource.
		/// </summary>
		private string resourceName;

		/// <summary>
		///     Instantiates this (public) instance of LocalizeExtension.
		///     Used when called from XAML without a local-specific resource name.
		/// </summary>
		public LocalizeExtension(string key)
		{
			this.key = key;
		}

		/// <summary>
		///     Gets or sets the Key.
		///     The Key used to get a value from the resource file.
		/// </summary>
		/// <value>The Key.</value>
		[ConstructorArgument("key")]
		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		/// <summary>
		///     Gets or sets the name of the resource.
		/// </summary>
		/// <value>The resource name.</value>
		[ConstructorArgument("resourceName")]
		public string ResourceName
		{
			get
			{
				return resourceName;
			}
			set
			{
				resourceName = value;
			}
		}

		/// <summary>
		///     Gets the value for the associated resource key.
		/// </summary>
		/// <param name="resourceName">
		///     Name of the resource manager.
		/// </param>
		/// <param name="resourceKey">
		///     The resource key.
		/// </param>
		/// <param name="targetType">The type of the target.</param>
		/// <param name="cultureInfo">
		///     The CultureInfo to be used to retrieve
		///     the desired localized resource.
		/// </param>
		/// <returns>The value of the resource.</returns>
		public static object GetResourceValue(
			string resourceName
			, string resourceKey
			, Type targetType
			, CultureInfo cultureInfo
		)
		{
			ArgumentChecker.CheckNotNull(
				resourceName
				, "resourceName"
			);
			ArgumentChecker.CheckNotNull(
				resourceKey
				, "resourceKey"
			);
			ArgumentChecker.CheckNotNull(
				targetType
				, "targetType"
			);
			ArgumentChecker.CheckNotNull(
				cultureInfo
				, "cultureInfo"
			);
			var targetAssembly = targetType.Assembly;
			var resourceManager = GetResourceManager(
				resourceName
				, targetAssembly
			);
			if (resourceManager == null)
			{
				Logger.Error(
					"LocalizationExtension: The required localization resources file '{0}' could not be loaded."
					, new object[] { resourceName }
				);
				// A name that matches no cached manager is an error, never an empty result.
				throw new MissingManifestResourceException(
					"The required localization resources file '" + resourceName + "' could not be loaded."
				);
			}
			try
			{
				// A key missing from the resource gives null here, not an exception.
				return resourceManager.GetString(
					resourceKey
					, cultureInfo
				);
			}
			catch (Exception exception)
			{
				Logger.Exception(
					exception
					, "LocalizationExtension: Error obtaining resource value for key '{0}' from resource file '{1}'."
					, new object[] { resourceKey, resourceName }
				);
				throw;
			}
		}

		/// <summary>
		///     Gets a resource manager instance.
		///     The resources of the assembly are registered first if that has not happened yet.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The resource manager instance, or null if none was found.</returns>
		public static ResourceManager GetResourceManager(
			string resourceName
			, Assembly assembly
		)
		{
			ArgumentChecker.CheckNotNull(
				resourceName
				, "resourceName"
			);
			ArgumentChecker.CheckNotNull(
				assembly
				, "assembly"
			);
			// Registers the assembly's resources on first use, so lookups need no separate setup
			// step.
			CreateResourceManagersFromAssembly(assembly);
			// Normalizes the name: ".resources" and then ".resx" are stripped, and ".Resources"
			// added, so "Texts.resx" becomes "Texts.Resources".
			if (resourceName.EndsWith(RESOURCEFILE_EXTENSION))
			{
				resourceName = resourceName.Substring(
					0
					, resourceName.Length - RESOURCEFILE_EXTENSION.Length
				);
			}
			if (resourceName.EndsWith(RESXFILE_EXTENSION))
			{
				resourceName = resourceName.Substring(
					0
					, resourceName.Length - RESXFILE_EXTENSION.Length
				);
			}
			if (!resourceName.EndsWith(RESOURCE_EXTENSION))
			{
				resourceName = resourceName + RESOURCE_EXTENSION;
			}
			var assemblyName = assembly.GetName()
				.Name + ".";
			// The assembly-qualified key is tried first; the bare key gives a manager only while
			// exactly one registered resource has that class name.
			if (RESOURCE_MANAGER_CACHE.ContainsKey(assemblyName + resourceName))
			{
				return RESOURCE_MANAGER_CACHE[assemblyName + resourceName];
			}
			if (RESOURCE_MANAGER_CACHE.ContainsKey(resourceName))
			{
				return RESOURCE_MANAGER_CACHE[resourceName];
			}

			return null;
		}

		/// <summary>
		///     Creates the resource managers from an assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		public static void CreateResourceManagersFromAssembly(Assembly assembly)
		{
			ArgumentChecker.CheckNotNull(
				assembly
				, "assembly"
			);
			if (KNOWN_ASSEMBLIES.Contains(assembly))
			{
				return;
			}
			var defaultResourceFilePrefix = assembly.GetName()
				.Name + ".";
			var resources = assembly.GetManifestResourceNames();
			foreach (var file in resources)
			{
				if (file.EndsWith(RESOURCEFILE_EXTENSION))
				{
					var fullName = file.Substring(
						0
						, file.Length - RESOURCEFILE_EXTENSION.Length
					);
					// Strips ".Resources", where present, before finding the last dot, so
					// "App.Lang.Texts.Resources" gives class name "Texts.Resources" and "App.g" gives "g".
					var classNameStartingPosition = fullName.Substring(
						0
						, fullName.EndsWith(RESOURCE_EXTENSION) ? fullName.Length - RESOURCE_EXTENSION.Length : fullName.Length
					)
						.LastIndexOf('.');
					var className = classNameStartingPosition < 0
						? fullName
						: fullName.Substring(classNameStartingPosition + 1);
					var manager = new ResourceManager(
						fullName
						, assembly
					);
					// A class name that appears twice in one assembly keeps the later manager.
					RESOURCE_MANAGER_CACHE[defaultResourceFilePrefix + className] = manager;
					// A bare name seen a second time is set to null rather than replaced, so an
					// ambiguous short name never resolves, however often it appears.
					if (RESOURCE_MANAGER_CACHE.ContainsKey(className))
					{
						RESOURCE_MANAGER_CACHE[className] = null;
					}
					else
					{
						RESOURCE_MANAGER_CACHE.Add(className, manager);
					}
				}
			}
			KNOWN_ASSEMBLIES.Add(assembly);
		}
	}
}
