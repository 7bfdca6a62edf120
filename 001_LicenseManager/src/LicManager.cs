/*
 * Reads an installed license key and install details from a per-product subkey of the local
 * machine registry, decodes the key through AESLIB once in the constructor, and then answers
 * license questions from the flags and structures that decoding filled in. The query methods share
 * bKey, bValidKey, LicType and LicInfo, and they write a resource message into ExpMsg when a check
 * fails. IsValidKey builds on IsLicenseExist, IsInGrace falls back to CheckTime for trial keys,
 * and IsAllowModule reads attribute 7 through GetAttribute.
 */
using System;
using Microsoft.Win32;

namespace LicenseManager
{
  /// LicManager wrapper 
  /// for Software Licensing
  public class LicManager
  {
    public AESLIB.AESLIB Lib;
    private AESLIB.AESLIB.CsoftLicenses LicInfo;
    private AESLIB.AESLIB.LicenseType LicType;
    private String ProdName;
    private String ProductName;
    private String AppPath;
    private String InstallDate;
          
    public String InstalledProductKey;
    private String AESCode;

    public String ExpMsg;
    private String RetMsg;        
    private String DecryptedKey;

    public Boolean bValidKey;
    public Boolean bKey;
                  
    /// <summary>
    /// Any missing subkey or value makes the registry chain throw. The catch then sets bKey false
    /// and returns early, leaving Lib, LicInfo and LicType unset; IsLicenseExist, IsValidKey,
    /// IsTrailKey and CheckTime test bKey before reading them.
    /// </summary>
    public LicManager(String prodName, String productName)
    {
      RegistryKey r = null;
      try
      {
        r = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Example Vendor").OpenSubKey(productName);
        InstalledProductKey = r.GetValue("RegisteredLic").ToString();
        AppPath = r.GetValue("AppPath").ToString();
        InstallDate = r.GetValue("InstallDate").ToString();
        ProdName = prodName;
        ProductName = productName;
        AESCode = "PLACEHOLDER_AES_CODE";
      }
      catch (Exception) 
      {
        ExpMsg = LicenseManager.Resources.LicManagerRes.LME0001;
        bKey = false;
        return;
      }
      finally
      {
         // Closes the product key on both the success and failure paths; r is still null if the
         // chain threw before it was assigned.
         if (r != null)
           r.Close();
      }                        
      
      try
      {
        Lib = new AESLIB.AESLIB();
        // An empty RegisteredLic value counts as no key, so bKey is false and nothing is decoded.
        if (InstalledProductKey.Length > 0)
        {
          bKey = true;
          LicInfo = new AESLIB.AESLIB.CsoftLicenses();
          LicType = new AESLIB.AESLIB.LicenseType();
                          
          try            
          {
            // Fills LicInfo, LicType, bValidKey and RetMsg through ref arguments, and the later
            // query methods read only these results.
            DecryptedKey = Lib.UnScrambleCleverSoft(InstalledProductKey, ref LicInfo, ref LicType, ref bValidKey, ProdName, ref RetMsg, AESCode);
          }
          catch (Exception ex)
          {
            throw ex;
          }          
        }
        else
          bKey = false;
      }
      catch(Exception e)
      {
        throw e;       
      }
    }

    //Checks if there is a License Key
    public Boolean IsLicenseExist()
    {
      if (!bKey)
        ExpMsg = LicenseManager.Resources.LicManagerRes.LME0001;
        
      return bKey;
    }

    //Checks if the license key is valid
    public Boolean IsValidKey()
    {
      // With no key, ExpMsg is set to LME0001 by IsLicenseExist; otherwise it is set to LME0002
      // when decoding marked the key invalid.
      if (IsLicenseExist())
      {
        if (!bValidKey)
          ExpMsg = LicenseManager.Resources.LicManagerRes.LME0002;
             
        return bValidKey;
      }
      else
        return false;      
    }
        
    //Determines if the license key is a trial license
    public Boolean IsTrailKey()
    {
      if (bKey && bValidKey)
        return LicType.bTrial;
      else
        return false;
    }

    //Determines if the license key has already expired
    public Boolean CheckTime()
    {      
      if (bKey)
      {
        if (bValidKey)
        {
          if (LicType.bTrial)
          {
            // Zero days remaining still passes; a value of -1 fails and sets LEM0004.
            if (LicType.iDaysRemain >= 0)
              return true;
            else
            {
              ExpMsg = LicenseManager.Resources.LicManagerRes.LEM0004;
              return false;
            }
          }
          else
          {
            // ExpMsg is set here even though the result is true, so a non-empty ExpMsg alone does
            // not mean a check failed.
            ExpMsg = LicenseManager.Resources.LicManagerRes.LEM0003;
            return true;
          }
        }
        else
        {
          ExpMsg = LicenseManager.Resources.LicManagerRes.LME0002;
          return false;
        }
      }
      else
      {
        ExpMsg = LicenseManager.Resources.LicManagerRes.LME0001;
        return false;
      }
    }

    //Determines if the license key is within Grace period
    public Boolean IsInGrace()
    {      
      if (bKey)
      {
        if (LicType.bTrial) //Its a Trial, Check the Expired with CheckTIme()
          return CheckTime();
        else //Its a paid License, Check the activation status
        {
          long iGrace=-1;
          String prodname = ProductName;
          // The stored LicStatus setting is encrypted. Only the exact decrypted text ACTIVATION
          // REQUIRED leads to the grace check, and any other status counts as in grace.
          String encVal = ((object) Lib.GetAppliedExpertSytemRegSetting(prodname, "LicStatus", "Example Vendor")).ToString();
          String decVal = Lib.DecryptAString(encVal, "PLACEHOLDER_PASSWORD", "PLACEHOLDER_SALT", "PLACEHOLDER_AES_CODE");

         if (decVal.Equals("ACTIVATION REQUIRED"))
         {
            iGrace = -1;
            iGrace = Lib.getGracePeriod(800, prodname, "PLACEHOLDER_AES_CODE");
            // Accepts 0 through 14. For example, 14 returns true, while 15 or a negative value
            // sets LME0005 and returns false.
            if (iGrace >= 0 && iGrace < 15)
              return true;
            else
            {
              ExpMsg = LicenseManager.Resources.LicManagerRes.LME0005;
              return false;
            }
          }
          else
            return true;
        }
      }
      else return false;
    }

    //Gets the maximum concurrent users
    public long GetMaxUser()
    {
      return Convert.ToInt32(LicInfo.UAcctLimit.MaxUsers);
    }

    //Gets the feature of each attribute
    public long GetAttribute(int i)
    {
      // Only indexes 1 to 7 are defined, and any other index throws. Each value is converted to
      // int and then widened to long.
      switch (i)
      {
        case 1:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib1);          
        case 2:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib2);
        case 3:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib3);
        case 4:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib4);
        case 5:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib5);
        case 6:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib6);
        case 7:
          return Convert.ToInt32(LicInfo.CSoftLimit.Attrib7);
        default:
          throw new Exception();
      }
    }

    //Determine if the page is allowed to show
    public Boolean IsAllowModule(int page)
    {
      int mod = 0;

      long attrib7 = GetAttribute(7);      //This should retrieve Modules License

      // Each page range maps to one bit of the module mask, and every page from 1 to 100 falls in
      // some range. Any other page leaves mod at 0 and is refused.
      if ((page >= 1 && page <= 4) || page == 86)
        mod = 1;
      else if ((page >= 5 && page <= 9) || (page == 87))
        mod = 2;      
      else if ((page >= 10 && page <= 27) || (page >= 88 && page <= 90))
        mod = 4;
      else if ((page >= 28 && page <= 41) || (page == 100))
        mod = 8;
      else if ((page >= 42 && page <= 57))
        mod = 16;
      else if ((page >= 58 && page <= 77))
        mod = 32;
      else if ((page >= 78 && page <= 80))
        mod = 64;
      else if ((page >= 81 && page <= 85))
        mod = 128;
      else if ((page >= 91 && page <= 99))
        mod = 256;
      
      // Example: page 30 gives mod 8. With attrib7 = 12 (bits 8 and 4) the AND is 8, so the page
      // is allowed, while attrib7 = 6 gives 0 and refuses it.
      if ((mod & attrib7) > 0)
        return true;
      else
        return false;
    }
  }
}
