// Stand-in for the license manager's client library (the native RLM client calls that
// RlmSession, DemoLicenseService and RLMLicenseController make). The license server cannot be
// had here, so this stand-in always refuses: no checkout, no demo, no rehost id, no activation,
// no release and no server licenses. Only the members the callers use are here.
using System;
using System.Collections.Generic;
using System.Threading;

public static class RLM
{
   /// <summary>No license for the product was found.</summary>
   public const int RLM_EL_NOPRODUCT = -1;
   /// <summary>The license has expired.</summary>
   public const int RLM_EL_EXPIRED = -3;
   /// <summary>The license was made for another computer.</summary>
   public const int RLM_EL_NOTTHISHOST = -4;
   /// <summary>Licenses exist only for an older version of the product.</summary>
   public const int RLM_EL_OLDVERSION = -5;
   /// <summary>No license server or activation server could be reached.</summary>
   public const int RLM_EL_NO_SERV = -132;

   private static int s_nextHandle;
   private static readonly Dictionary<IntPtr, int> s_status = new Dictionary<IntPtr, int>();

   /// <summary>Opens a client handle; the handle exists, but nothing it asks for is granted.</summary>
   public static IntPtr rlm_init(string licensePath, string argv0, string license)
   {
      var handle = new IntPtr(Interlocked.Increment(ref s_nextHandle));
      lock (s_status) s_status[handle] = 0;
      return handle;
   }

   /// <summary>Always refuses: returns no license and records "no license for product".</summary>
   public static IntPtr rlm_checkout(IntPtr handle, string product, string version, int count)
   {
      SetStatus(handle, RLM_EL_NOPRODUCT);
      return IntPtr.Zero;
   }

   /// <summary>Days until a checked-out license expires, 0 when it does not; none is ever checked out here.</summary>
   public static int rlm_license_exp_days(IntPtr license) => 0;

   public static int rlm_checkin(IntPtr license) => 0;

   public static int rlm_close(IntPtr handle)
   {
      lock (s_status) s_status.Remove(handle);
      return 0;
   }

   /// <summary>Status of the last call made on the handle; 0 when none failed yet.</summary>
   public static int rlm_stat(IntPtr handle)
   {
      lock (s_status) return s_status.TryGetValue(handle, out int status) ? status : RLM_EL_NO_SERV;
   }

   /// <summary>Never gives a rehost id.</summary>
   public static int rlm_get_rehost(IntPtr handle, string product, byte[] hostid)
   {
      SetStatus(handle, RLM_EL_NOPRODUCT);
      return RLM_EL_NOPRODUCT;
   }

   /// <summary>Never creates a detached demo license.</summary>
   public static int rlm_detached_demo(IntPtr handle, int days, string license)
   {
      SetStatus(handle, RLM_EL_NO_SERV);
      return RLM_EL_NO_SERV;
   }

   /// <summary>Never activates: the activation server cannot be reached.</summary>
   public static int rlm_act_request(IntPtr handle, string activationKey, out string license)
   {
      license = null;
      SetStatus(handle, RLM_EL_NO_SERV);
      return RLM_EL_NO_SERV;
   }

   /// <summary>Never releases (revokes) a license: the activation server cannot be reached.</summary>
   public static int rlm_act_revoke(IntPtr handle, string product)
   {
      SetStatus(handle, RLM_EL_NO_SERV);
      return RLM_EL_NO_SERV;
   }

   /// <summary>Lists the licenses a server offers: none are ever listed.</summary>
   public static int rlm_products(IntPtr handle, string product, string version, List<string[]> products)
   {
      SetStatus(handle, RLM_EL_NO_SERV);
      return RLM_EL_NO_SERV;
   }

   /// <summary>Text for the status codes this stand-in gives.</summary>
   public static string rlm_errstring(int status)
   {
      switch (status)
      {
         case 0: return string.Empty;
         case RLM_EL_NOPRODUCT: return "No license for product (" + status + ")";
         case RLM_EL_EXPIRED: return "License has expired (" + status + ")";
         case RLM_EL_OLDVERSION: return "License is for an older version (" + status + ")";
         case RLM_EL_NOTTHISHOST: return "License not for this host (" + status + ")";
         case RLM_EL_NO_SERV: return "Cannot connect to the license server (" + status + ")";
         default: return "License error (" + status + ")";
      }
   }

   private static void SetStatus(IntPtr handle, int status)
   {
      lock (s_status) s_status[handle] = status;
   }
}
