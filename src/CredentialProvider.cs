/*
 * Sets up a native provider handle and a callback manager built with this object, exposes three
 * parameterless events (advise, unadvise, close) and tears both native objects down on Dispose.
 * The constructor gets the handle first, then allocates and constructs the manager. ReleaseNative
 * disconnects the handle before destroying and freeing the manager.
 */
using System;
using MFMarshallingCSharp;

public class CredentialProvider : IDisposable
{
    public delegate void CredentialProviderEventHandler();

    public unsafe void* handle;
    /// <summary>
    /// Stays null if the 4-byte allocation returned null, and is null again after release.
    /// </summary>
    public unsafe CallbackManager* manager;

    public unsafe CredentialProvider()
    {
        handle = CredentialProviderNative.InitProvider();
        // Raw 4-byte block; it becomes the manager only once ConstructCallbackManager returns.
        CallbackManager* created = (CallbackManager*)CredentialProviderNative.@new(4);
        bool constructed = false;
        CallbackManager* result;
        try
        {
            // A null block skips construction entirely, so manager ends up null and ReleaseNative
            // later skips destroying it.
            result = created != null ? CredentialProviderNative.ConstructCallbackManager(created, this) : null;
            constructed = true;
        }
        finally
        {
            // Reached only when ConstructCallbackManager threw: the raw block is freed so it does
            // not leak, and the exception still propagates.
            if (!constructed)
            {
                CredentialProviderNative.delete(created);
            }
        }
        manager = result;
    }

    private unsafe void ReleaseNative()
    {
        // Both are reset once released, so a second Dispose releases nothing twice.
        if (handle == null)
            return;
        // Everything after this hinges on handle being non-null, so a manager is never released on
        // its own once handle is null.
        CredentialProviderNative.DisconnectFromProvider(handle);
        handle = null;
        CallbackManager* p_Manager = manager;
        manager = null;
        if (p_Manager != null)
        {
            // Destroy runs before delete so it still acts on allocated memory.
            CredentialProviderNative.DestroyCallbackManager(p_Manager);
            CredentialProviderNative.delete(p_Manager);
        }
    }

    public event CredentialProviderEventHandler OnAdvise;

    protected void raise_OnAdvise()
    {
        // Copying the delegate first means a handler removed after the null check cannot make the
        // call hit null.
        CredentialProviderEventHandler handler = OnAdvise;
        if (handler != null)
        {
            handler();
        }
    }

    public event CredentialProviderEventHandler OnUnAdvise;

    protected void raise_OnUnAdvise()
    {
        CredentialProviderEventHandler handler = OnUnAdvise;
        if (handler != null)
        {
            handler();
        }
    }

    public event CredentialProviderEventHandler OnClose;

    protected void raise_OnClose()
    {
        CredentialProviderEventHandler handler = OnClose;
        if (handler != null)
        {
            handler();
        }
    }

    /// <summary>
    /// Same body as raise_OnAdvise but public, so code outside the class hierarchy can fire the
    /// event.
    /// </summary>
    public void RaiseAdvise()
    {
        CredentialProviderEventHandler handler = OnAdvise;
        if (handler != null)
        {
            handler();
        }
    }

    public void RaiseUnAdvise()
    {
        CredentialProviderEventHandler handler = OnUnAdvise;
        if (handler != null)
        {
            handler();
        }
    }

    public void RaiseClose()
    {
        CredentialProviderEventHandler handler = OnClose;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // With disposing false nothing is released, so native state is freed only through
        // Dispose().
        if (disposing)
        {
            ReleaseNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
