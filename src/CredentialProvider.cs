using System;
using System.Runtime.InteropServices;
using MFMarshallingCSharp;

public class CredentialProvider : IDisposable
{
    public delegate void CredentialProviderEventHandler();

    public unsafe void* handle;
    public unsafe CallbackManager* manager;

    public unsafe CredentialProvider()
    {
        handle = Module1.InitProvider();
        // Raw 4-byte block; it becomes the manager only once eg returns.
        CallbackManager* created = (CallbackManager*)Module1.@new(4);
        bool constructed = false;
        CallbackManager* result;
        try
        {
            // A null allocation leaves manager null.
            result = created != null ? Module1.eg(created, this) : null;
            constructed = true;
        }
        finally
        {
            // Reached only when eg threw: the raw block is freed so it does not leak, and the
            // exception still propagates.
            if (!constructed)
            {
                Module1.delete(created);
            }
        }
        manager = result;
    }

    private unsafe void ReleaseNative()
    {
        // Both are reset once released, so a second Dispose releases nothing twice.
        if (handle == null)
            return;
        Module1.DisconnectFromProvider(handle);
        handle = null;
        CallbackManager* p_Manager = manager;
        manager = null;
        // Null when the constructor's allocation returned null.
        if (p_Manager != null)
        {
            Module1.em((q*)p_Manager);
            Module1.delete(p_Manager);
        }
    }

    public event CredentialProviderEventHandler OnAdvise;

    protected void raise_OnAdvise()
    {
        // Copying to a local keeps the null check and the call on the same delegate, even if a
        // handler is removed between them.
        CredentialProviderEventHandler N_func = OnAdvise;
        if (N_func != null)
        {
            N_func();
        }
    }

    public event CredentialProviderEventHandler OnUnAdvise;

    protected void raise_OnUnAdvise()
    {
        CredentialProviderEventHandler N_func = OnUnAdvise;
        if (N_func != null)
        {
            N_func();
        }
    }

    public event CredentialProviderEventHandler OnClose;

    protected void raise_OnClose()
    {
        CredentialProviderEventHandler N_func = OnClose;
        if (N_func != null)
        {
            N_func();
        }
    }

    public void RaiseAdvise()
    {
        CredentialProviderEventHandler N_func = OnAdvise;
        if (N_func != null)
        {
            N_func();
        }
    }

    public void RaiseUnAdvise()
    {
        CredentialProviderEventHandler N_func = OnUnAdvise;
        if (N_func != null)
        {
            N_func();
        }
    }

    public void RaiseClose()
    {
        CredentialProviderEventHandler N_func = OnClose;
        if (N_func != null)
        {
            N_func();
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Native state is released only by an explicit Dispose; a false argument frees nothing.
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
