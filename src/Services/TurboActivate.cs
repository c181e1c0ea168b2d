// Stand-in for wyDay.TurboActivate (TurboActivate.dll and its licence server): the licence
// object, its exception and its status arguments. It always refuses: no copy is genuine or
// activated, no trial days are granted, deactivation and trial extension fail. The enums and
// the TrialCallbackHandler delegate it uses are src/Services/Enumerations.cs's.
using System;

namespace wyDay.TurboActivate
{
    /// <summary>
    /// A licence failure: a check that could not be made, or a request refused.
    /// </summary>
    public class TurboActivateException : Exception
    {
        public TurboActivateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The trial status passed to TrialChange handlers.
    /// </summary>
    public class StatusArgs : EventArgs
    {
        public StatusArgs(TA_TrialStatus status)
        {
            Status = status;
        }

        public TA_TrialStatus Status { get; }
    }

    /// <summary>
    /// The licence of one product version (by its version GUID). There is no licence server
    /// behind it, so it grants nothing: not genuine, not activated, a trial with no days left.
    /// </summary>
    public class TurboActivate
    {
        /// <param name="versionGuid">The product version's GUID.</param>
        /// <param name="datPath">The product details file (null: next to the program).</param>
        public TurboActivate(string versionGuid, string datPath)
        {
            VersionGuid = versionGuid;
            DatPath = datPath;
        }

        public string VersionGuid { get; }

        public string DatPath { get; }

        /// <summary>
        /// Raised when the trial expires or the clock is turned back. Without a licence server no
        /// trial runs, so it is never raised.
        /// </summary>
        public event TrialCallbackHandler TrialChange;

        /// <summary>
        /// Whether this copy holds a genuine activation: it never does.
        /// </summary>
        public IsGenuineResult IsGenuine(uint daysBetweenChecks, uint graceDaysOnInetErr, bool skipOffline, bool offlineShowInetErr)
        {
            return IsGenuineResult.NotGenuine;
        }

        /// <summary>
        /// Whether a product key has been activated on this machine: none has.
        /// </summary>
        public bool IsActivated()
        {
            return false;
        }

        /// <summary>
        /// Starts (or continues) the trial; it is recorded, but TrialDaysRemaining grants no days.
        /// </summary>
        public void UseTrial(TA_Flags flags, string extraData)
        {
            TrialStarted = true;
        }

        /// <summary>
        /// Whether UseTrial has been called.
        /// </summary>
        public bool TrialStarted { get; private set; }

        /// <summary>
        /// Days left in the trial: none.
        /// </summary>
        public uint TrialDaysRemaining(TA_Flags flags)
        {
            return 0;
        }

        /// <summary>
        /// Extends the trial with an extension code: every code is refused.
        /// </summary>
        public void ExtendTrial(string extensionCode, TA_Flags flags)
        {
            throw new TurboActivateException("The trial extension code was not accepted.");
        }

        /// <summary>
        /// Deactivates this machine's activation: there is none to deactivate.
        /// </summary>
        public void Deactivate(bool eraseProductKey)
        {
            throw new TurboActivateException("This copy is not activated.");
        }
    }
}
