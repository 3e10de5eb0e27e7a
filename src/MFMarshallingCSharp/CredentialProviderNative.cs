using System;
using System.Runtime.InteropServices;

namespace MFMarshallingCSharp
{
    /// <summary>
    /// A CredentialProvider's callback manager: a 4-byte native block holding the connection whose
    /// logon screen events it forwards.
    /// </summary>
    public struct CallbackManager
    {
        public int connection;
    }

    /// <summary>
    /// Native half of CredentialProvider: its connection to the logon screen and its callback
    /// manager.
    /// </summary>
    internal static unsafe class CredentialProviderNative
    {
        public static void* InitProvider()
        {
            return (void*)LogonScreen.Connect();
        }

        public static void DisconnectFromProvider(void* handle)
        {
            LogonScreen.Disconnect((int)handle);
        }

        public static void* @new(nuint size)
        {
            return NativeMemory.Alloc(size);
        }

        public static void delete(void* block)
        {
            NativeMemory.Free(block);
        }

        // Makes the block the provider's callback manager: the logon screen's events on the
        // provider's connection raise its handlers.
        public static CallbackManager* ConstructCallbackManager(CallbackManager* manager, CredentialProvider provider)
        {
            manager->connection = (int)provider.handle;
            LogonScreen.Listen(manager->connection, new Action[] { provider.RaiseAdvise, provider.RaiseUnAdvise, provider.RaiseClose });
            return manager;
        }

        public static void DestroyCallbackManager(CallbackManager* manager)
        {
            LogonScreen.Listen(manager->connection, null);
        }
    }
}
