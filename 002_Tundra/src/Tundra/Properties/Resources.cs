/*
 * Gives typed access to string resources stored under "Tundra.Properties.Resources" in this
 * assembly. The ResourceManager is created on first use and cached in resourceMan. Every string
 * property passes its own name and the Culture override to GetString, so a null Culture means the
 * thread's current UI culture is used.
 */
namespace Tundra.Properties
{
  /// <summary>
  ///   A strongly-typed resource class, for looking up localized strings, etc.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal class Resources
  {

    /// <summary>
    /// Null until ResourceManager is first read; later reads reuse the same instance.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        // ReferenceEquals tests for null without calling any overloaded equality operator.
        if ((object.ReferenceEquals(resourceMan, null)))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tundra.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    /// <summary>
    /// GetString returns null when no resource has this name, so callers of these properties may
    /// receive null.
    /// </summary>
    internal static string msgExchangeInstructions
    {
      get
      {
        return ResourceManager.GetString("msgExchangeInstructions", resourceCulture);
      }
    }

    internal static string msgPackCollectInstructions
    {
      get
      {
        return ResourceManager.GetString("msgPackCollectInstructions", resourceCulture);
      }
    }

    internal static string msgRestartApplication
    {
      get
      {
        return ResourceManager.GetString("msgRestartApplication", resourceCulture);
      }
    }

    internal static string msgRestartApplicationGPRS
    {
      get
      {
        return ResourceManager.GetString("msgRestartApplicationGPRS", resourceCulture);
      }
    }

    internal static string msgUpdatePending
    {
      get
      {
        return ResourceManager.GetString("msgUpdatePending", resourceCulture);
      }
    }

    internal static string msgUpdateReady
    {
      get
      {
        return ResourceManager.GetString("msgUpdateReady", resourceCulture);
      }
    }
  }
}
