/*
 * Holds one user account: a name, a password, a set of independent privilege flags, an expiry date
 * and a lock flag. The fields are internal, so only code in the same assembly can read and change
 * them.
 */
using System;

namespace CLIAModule
{

  public class TUser
  {
    internal const int Size = 49;

    internal string UserName;

    internal string Password;

    internal bool PatientDataPrivileges;

    internal bool AdministratorPrivileges;

    internal bool ControlSamplesPrivileges;

    internal bool NormalSamplesPrivileges;

    internal bool BatchSamplesPrivileges;

    internal bool SwitchReagentAndCalibratorPrivileges;

    internal bool EventPrivileges;

    /// <summary>
    /// Set in local time by the constructor, from DateTime.Now.
    /// </summary>
    internal DateTime ExpireDate;

    internal bool AccountLocked;

    internal bool QAPrivileges;

    /// <summary>
    /// A new account gets an empty password, is unlocked, expires one year after the current local
    /// time, and holds only the normal-samples privilege, with every other privilege off.
    /// </summary>
    internal TUser(string aUserName)
    {
      UserName = aUserName;
      ExpireDate = DateTime.Now.AddYears(1);
      Password = "";
      PatientDataPrivileges = false;
      AdministratorPrivileges = false;
      ControlSamplesPrivileges = false;
      NormalSamplesPrivileges = true;
      BatchSamplesPrivileges = false;
      EventPrivileges = false;
      SwitchReagentAndCalibratorPrivileges = false;
      AccountLocked = false;
      QAPrivileges = false;
    }

    private void SetPassword(string aPassword)
    {
    }

    private void SetAdministratorPrivilege(bool doSet)
    {
    }

    private void SetControlSamplesPrivilege(bool doSet)
    {
    }

    private void SetNormalSamplesPrivilege(bool doSet)
    {
    }

    private void SetBatchSamplesPrivilege(bool doSet)
    {
    }

    private void SetSwitchReagentAndControlsPrivilege(bool doSet)
    {
    }

    private void SetExpireDate(DateTime anExpireDate)
    {
    }

    private string GetPassword(string aPassword)
    {
      return aPassword;
    }

    private bool GetAdministratorPrivilege()
    {
      return false;
    }

    private bool GetControlSamplesPrivilege()
    {
      return false;
    }

    private bool GetNormalSamplesPrivilege()
    {
      return false;
    }

    private bool GetBatchSamplesPrivilege()
    {
      return false;
    }

    private bool GetSwitchReagentAndControlsPrivilege()
    {
      return false;
    }

    private DateTime GetExpireDate()
    {
      return DateTime.Now;
    }

    private void SetUserRecord(byte[] aUserRecord)
    {
    }
  }
}
