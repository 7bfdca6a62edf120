/*
 * Keeps the native license server handle and the current license handle between calls into RLM.
 * Open sets Handle, which the other calls pass on, so it comes first.
 */
using System;
using System.Text;

namespace LicenseManager
{
   /// Thin, testable wrapper around the RLM P/Invoke surface
   internal sealed class RlmSession
   {
      public IntPtr Handle { get; set; } = IntPtr.Zero;
      public IntPtr CurrentLicense { get; set; } = IntPtr.Zero;
      public string Product { get; set; } = string.Empty;
      public string Version { get; set; }

      public IntPtr Open(string path)
      {
         Handle = RLM.rlm_init(path, null, null);
         return Handle;
      }

      public IntPtr Checkout()
      {
         CurrentLicense = RLM.rlm_checkout(Handle, Product, Version, 1);
         return CurrentLicense;
      }

      public void Checkin() => RLM.rlm_checkin(CurrentLicense);
      public void Close() => RLM.rlm_close(Handle);
      public int Stat() => RLM.rlm_stat(Handle);

      /// <summary>
      /// Any nonzero native result counts as failure and yields null. On success the buffer is read
      /// as UTF-8 and trailing NUL padding is cut.
      /// </summary>
      public bool TryGetRehostHostid(out string hostid)
      {
         var buffer = new byte[77];

         if (RLM.rlm_get_rehost(Handle, Product, buffer) != 0)
         {
            hostid = null;
            return false;
         }

         hostid = Encoding.UTF8.GetString(buffer).TrimEnd((char)0);
         return true;
      }
   }
}
