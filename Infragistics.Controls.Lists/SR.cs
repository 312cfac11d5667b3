/*
 * Looks up localized strings through resource managers that the static constructor builds once
 * from the assembly's StringResourceLocation attribute, a semicolon-separated list of resource
 * base names. Lookups try the managers in list order and take the first non-null result, which can
 * then be formatted with arguments.
 */
using System;
using System.Reflection;
using System.Resources;
using Infragistics;

internal static class SR
{
    private static ResourceManager[] _resourceManagers;

    private static ResourceManager[] ResourceManagers
    {
        get
        {
            return _resourceManagers;
        }
        set
        {
            _resourceManagers = value;
        }
    }

    static SR()
    {
        // If the attribute is missing, the static constructor throws, so the first use of SR fails
        // with a TypeInitializationException.
        object[] attributes = typeof(SR).Assembly.GetCustomAttributes(typeof(StringResourceLocationAttribute), true);
        if (attributes == null || attributes.Length == 0)
        {
            throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
        }

        StringResourceLocationAttribute locationAttribute = attributes[0] as StringResourceLocationAttribute;
        if (locationAttribute == null)
        {
            throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
        }

        string[] locations = locationAttribute.Location.Split(new char[] { ';' });

        // Empty entries are counted out first so the array is sized exactly; for example, "A;;B"
        // splits into three parts but yields two managers.
        int count = 0;
        foreach (string location in locations)
        {
            if (location != null && location.Length > 0)
            {
                count++;
            }
        }

        ResourceManagers = new ResourceManager[count];

        Assembly assembly = typeof(SR).Assembly;
        int index = 0;
        foreach (string location in locations)
        {
            if (location != null && location.Length > 0)
            {
                ResourceManagers[index++] = new ResourceManager(location, assembly);
            }
        }
    }

    internal static string GetString(string resourceName)
    {
        foreach (ResourceManager manager in ResourceManagers)
        {
            string value = manager.GetString(resourceName);
            if (value != null)
            {
                return value;
            }
        }

        // Returns null when no manager has the name, including when the list produced no managers.
        return null;
    }

    internal static string GetString(string resourceName, params object[] args)
    {
        string value = GetString(resourceName);
        // Formatting is skipped without arguments or for values of two characters or fewer. A
        // format exception is swallowed, so the unformatted string is returned.
        if (value != null && args != null && args.Length > 0 && value.Length > 2)
        {
            try
            {
                value = string.Format((IFormatProvider)null, value, args);
            }
            catch
            {
            }
        }

        return value;
    }
}
