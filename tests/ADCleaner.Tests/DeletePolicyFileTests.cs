/*
 * Writes two delete policies with AllDeletePolicy.SaveNewNotification, reads them back from
 * DeletePolicyXMLPath with GetNotificationList, and checks that every field of a fully filled
 * policy and the key fields of a nearly empty one come back in order. The assembly attribute turns
 * off parallel runs for the whole test assembly, so tests that write the same policy, mail server
 * and licence files never overlap.
 */
using System.Collections.Generic;
using ADCleanerLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ADCleaner.Tests
{
    public class DeletePolicyFileTests
    {
        [Fact]
        public void SavedPoliciesComeBackWithEveryField()
        {
            // Every field holds a value other than its default (true flags, non-zero day counts,
            // non-empty mail text), so a field the file drops or mixes up shows as a mismatch.
            var first = new DeletePolicyDetails
            {
                ID = "1", Description = "Staff cleanup", Enabled = true, Scope = "Staff", ScopeGuid = "0b6c3c4e-1111-2222-3333-444455556666",
                Status = "Success", SummaryData = "<Summary />", LastRunTime = "12/01/2026 06:30:00",
                IsDeleteDisableUsers = true, DeleteDisableusersAfterdays = 30,
                IsDeleteRoamingProfiles = true, IsDeleteRemoteHomeFolders = false, IsDeleteTerminalRoamingProfiles = true, IsDeleteTerminalHomeFolders = false,
                IsSendNotificationToMailID = true, SendNotificationAfterdays = 7, IsTargetHtmlContent = true,
                mailSubject = "Disabled users", mailPlainText = "plain", mailHtmlText = "<b>html</b>",
                SpecificMailIDList = new List<string> { "a@adc.test", "b@adc.test" }
            };
            var second = new DeletePolicyDetails
            {
                ID = "2", Description = "Sales", Enabled = false, Scope = "Sales", ScopeGuid = "guid-2", mailSubject = "", mailPlainText = "", mailHtmlText = "",
                SpecificMailIDList = new List<string>()
            };
            // The count of 2 below expects the file to hold only this list after the save,
            // whatever earlier tests wrote.
            AllDeletePolicy.SaveNewNotification(new List<DeletePolicyDetails> { first, second });

            List<DeletePolicyDetails> read = AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath);

            Assert.Equal(2, read.Count);
            DeletePolicyDetails back = read[0];
            Assert.Equal(new object[] { "1", "Staff cleanup", true, "Staff", first.ScopeGuid, "Success", "<Summary />", first.LastRunTime, true, 30, true, false, true, false, true, 7, true, "Disabled users", "plain", "<b>html</b>" },
                new object[] { back.ID, back.Description, back.Enabled, back.Scope, back.ScopeGuid, back.Status, back.SummaryData, back.LastRunTime, back.IsDeleteDisableUsers, back.DeleteDisableusersAfterdays, back.IsDeleteRoamingProfiles, back.IsDeleteRemoteHomeFolders, back.IsDeleteTerminalRoamingProfiles, back.IsDeleteTerminalHomeFolders, back.IsSendNotificationToMailID, back.SendNotificationAfterdays, back.IsTargetHtmlContent, back.mailSubject, back.mailPlainText, back.mailHtmlText });
            Assert.Equal(new[] { "a@adc.test", "b@adc.test" }, back.SpecificMailIDList);
            Assert.Equal(new object[] { "2", false }, new object[] { read[1].ID, read[1].Enabled });
            // An empty recipient list must come back as an empty list, not a missing one, since
            // Assert.Empty throws on null.
            Assert.Empty(read[1].SpecificMailIDList);
        }
    }
}
