/*
 * Holds a native capture-capabilities response handle and reads its status and video capabilities
 * through VideoManager calls. It frees the handle with the matching dispose call when
 * BaseReferenceHolder disposes it.
 */
using System;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
    internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {
        internal GetCaptureCapabilitiesResponse(IntPtr selfPointer) : base(selfPointer)
        {
        }

        protected override void CallDispose(System.Runtime.InteropServices.HandleRef selfPointer)
        {
            Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
        }

        internal Cwrapper.CommonErrorStatus.ResponseStatus GetStatus()
        {
            return
                Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(
                    SelfPtr());
        }

        /// <summary>
        /// Only positive status codes count as success.
        /// </summary>
        internal bool RequestSucceeded() { return GetStatus() > 0; }

        internal NativeVideoCapabilities GetData()
        {
            return
                NativeVideoCapabilities.FromPointer(
                    Cwrapper.VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
        }


        internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer)
        {
            // A zero pointer yields null instead of a wrapper, so callers must check for null.
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }
            return new GetCaptureCapabilitiesResponse(pointer);
        }
    }
}
