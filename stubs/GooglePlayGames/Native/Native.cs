// Stand-in for the Play Games native library's pieces (GooglePlayGames.Native.PInvoke
// BaseReferenceHolder and NativeVideoCapabilities, Cwrapper.VideoManager and CommonErrorStatus).
// Not the native library: the "native" side is a table of small response objects (status,
// capabilities) behind handles, made by VideoManager_GetCaptureCapabilitiesResponse_Create.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>Holds a native pointer; disposing releases it once through CallDispose.</summary>
    public abstract class BaseReferenceHolder : IDisposable
    {
        HandleRef selfPointer;
        bool disposed;

        protected BaseReferenceHolder(IntPtr pointer)
        {
            selfPointer = new HandleRef(this, pointer);
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        public HandleRef SelfPtr()
        {
            if (disposed)
                throw new InvalidOperationException("The native object was already released.");
            return selfPointer;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            CallDispose(selfPointer);
            disposed = true;
            selfPointer = new HandleRef(this, IntPtr.Zero);
        }
    }

    /// <summary>Video capture capabilities; they belong to the response that gave them.</summary>
    public class NativeVideoCapabilities : BaseReferenceHolder
    {
        NativeVideoCapabilities(IntPtr pointer) : base(pointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
        }

        public static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
        }
    }
}

namespace GooglePlayGames.Native.Cwrapper
{
    public static class CommonErrorStatus
    {
        /// <summary>Above zero is a success.</summary>
        public enum ResponseStatus { Timeout = -2, Failed = -1, Valid = 1, ValidButStale = 2 }
    }

    public static class VideoManager
    {
        class Response
        {
            public CommonErrorStatus.ResponseStatus status;
            public IntPtr capabilities;
        }

        static readonly Dictionary<IntPtr, Response> responses = new Dictionary<IntPtr, Response>();
        static long lastHandle;

        /// <summary>
        /// Handles here count up from 1 and the response lives in a managed dictionary, unlike the
        /// Play Games plugin, whose Cwrapper functions call into the native library through
        /// P/Invoke.
        /// </summary>
        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_Create(CommonErrorStatus.ResponseStatus status, IntPtr capabilities)
        {
            IntPtr handle = new IntPtr(++lastHandle);
            responses.Add(handle, new Response { status = status, capabilities = capabilities });
            return handle;
        }

        public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
        {
            if (!responses.Remove(self.Handle))
                throw new InvalidOperationException("No such native response: " + self.Handle);
        }

        public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
        {
            return responses[self.Handle].status;
        }

        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
        {
            return responses[self.Handle].capabilities;
        }
    }
}
