using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// The game's message hub. An observer registers under a name; posting that name calls the
/// observer's method of the same name, with the Notification when the method takes one
/// parameter and with nothing when it takes none. An observer without such a method is skipped,
/// like SendMessage with DontRequireReceiver.
/// </summary>
public class NotificationCenter
{

    private static NotificationCenter defaultCenter = null;

    /// <summary>
    /// The single shared center, created on first use.
    /// </summary>
    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    // Observers per name, in the order they were added.
    private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    // The receiving method per observer type and name; null when the type has none.
    private Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Registers observer under name. A null or empty name, or a null or destroyed observer, is
    /// ignored, and an observer already registered under the name is not added again.
    /// </summary>
    public void AddObserver(Component observer, string name)
    {
        if (string.IsNullOrEmpty(name) || observer == null)
        {
            return;
        }

        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<Component>();
            notifications[name] = observers;
        }

        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(new Notification(aSender, aName));
    }

    public void PostNotification(Component aSender, string aName, object aData)
    {
        PostNotification(new Notification(aSender, aName, aData));
    }

    /// <summary>
    /// Delivers to a copy of the list, so observers may add or remove observers while it runs.
    /// Destroyed observers are skipped and dropped from the list.
    /// </summary>
    private void PostNotification(Notification aNotification)
    {
        if (string.IsNullOrEmpty(aNotification.name))
        {
            return;
        }

        List<Component> observers;
        if (!notifications.TryGetValue(aNotification.name, out observers))
        {
            return;
        }

        // Prunes destroyed observers; a destroyed Component compares equal to null.
        observers.RemoveAll(o => o == null);

        List<Component> snapshot = new List<Component>(observers);
        for (int i = 0; i < snapshot.Count; i++)
        {
            Component observer = snapshot[i];
            // It may have been destroyed by an earlier observer of this same post.
            if (observer == null)
            {
                continue;
            }
            Deliver(observer, aNotification);
        }
    }

    private void Deliver(Component observer, Notification aNotification)
    {
        MethodInfo method = FindMethod(observer.GetType(), aNotification.name);
        if (method == null)
        {
            return;
        }

        object[] args = method.GetParameters().Length == 1 ? new object[] { aNotification } : null;
        try
        {
            method.Invoke(observer, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows what the observer threw, keeping its stack trace.
            if (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            throw;
        }
    }

    /// <summary>
    /// Looks for an instance method of this name on the type and then its base types, of any
    /// visibility. One taking a single parameter that accepts a Notification wins over one
    /// taking none, on the same type; a nearer type wins over a base type.
    /// </summary>
    private MethodInfo FindMethod(Type type, string name)
    {
        Dictionary<string, MethodInfo> byName;
        if (!methodCache.TryGetValue(type, out byName))
        {
            byName = new Dictionary<string, MethodInfo>();
            methodCache[type] = byName;
        }

        MethodInfo found;
        if (byName.TryGetValue(name, out found))
        {
            return found;
        }

        for (Type t = type; t != null && found == null; t = t.BaseType)
        {
            MethodInfo withoutParameter = null;
            foreach (MethodInfo m in t.GetMethods(MethodFlags))
            {
                if (m.Name != name || m.IsGenericMethodDefinition)
                {
                    continue;
                }
                ParameterInfo[] parameters = m.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(Notification)))
                {
                    found = m;
                    break;
                }
                if (parameters.Length == 0 && withoutParameter == null)
                {
                    withoutParameter = m;
                }
            }
            if (found == null)
            {
                found = withoutParameter;
            }
        }

        byName[name] = found;
        return found;
    }
}
