using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// A tween moves its object over the frames and reports its end.
    /// </summary>
    public class iTweenTests : EngineTest
    {
        class Arrival : MonoBehaviour
        {
            public float at = -1f;
            void Arrived() => at = Time.time;
        }

        [Fact]
        public void MoveToReachesItsTargetAtItsTimeAndCallsOncomplete()
        {
            var basket = new GameObject("Basket");
            var arrival = basket.AddComponent<Arrival>();

            iTween tween = iTween.MoveTo(basket, iTween.Hash("position", new Vector3(6, 0, 0), "time", 1f,
                "easetype", iTween.EaseType.linear, "oncomplete", "Arrived"));
            Engine.RunSeconds(0.5f);
            Assert.InRange(basket.transform.position.x, 2.7f, 3.3f);
            Engine.RunSeconds(0.6f);

            Assert.Equal(new Vector3(6, 0, 0), basket.transform.position);
            Assert.InRange(arrival.at, 0.99f, 1f + 2 * Time.step);
            Assert.True(tween == null);
        }
    }
}
