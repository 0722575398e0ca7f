/*
 * Starts a new game through the host's Play driver and checks that it reports no error, opens with
 * the stated balance, and gives each of the 24 riders hired by other teams a team.
 */
using System.Linq;
using GalmeliaHost;
using UnityEngine;
using Xunit;

namespace Galmelia.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainSceneStartsANewGameWithEveryAIRiderInItsTeam()
        {
            string start = Play.Start();
            Assert.DoesNotContain("Error:", start);
            Assert.Contains("CurrentBalanceInt = 3000000", Play.Run("get CurrentBalanceInt"));
            // Riders are read as GameObjects from the save manager's list, and only those flagged
            // as hired by another team are counted.
            var hired = SaveDatasManager.INSTANCE.RidersArrayList.Cast<GameObject>().Select(r => r.GetComponent<RiderData>())
                .Where(r => r.ContractStatus.HiredInOtherTeam).ToList();
            Assert.Equal(24, hired.Count);
            Assert.All(hired, r => Assert.NotNull(r.team));
        }
    }
}
