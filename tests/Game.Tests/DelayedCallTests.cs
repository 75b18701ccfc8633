/*
 * Checks DelayedCallHandler.Invoke. A 1-second call has not run at 0.95 s but has by 1.05 s. A
 * call tied to a component is dropped once that component's GameObject is destroyed.
 */
using OBTAVEL;
using StandIn;
using UnityEngine;
using Xunit;

public class DelayedCallTests
{
    public DelayedCallTests()
    {
        Host.Boot();
    }

    [Fact]
    public void RunsAfterItsDelayAndNotBefore()
    {
        GameObject owner = new GameObject("Title");
        bool ran = false;
        DelayedCallHandler.Invoke(owner, () => ran = true, 1);

        Host.RunSeconds(0.95f);
        Assert.False(ran);
        Host.RunSeconds(0.1f);
        Assert.True(ran);
    }

    [Fact]
    public void IsDroppedWhenItsOwnerIsDestroyedFirst()
    {
        GameObject owner = new GameObject("Title");
        bool ran = false;
        DelayedCallHandler.Invoke(owner.AddComponent<Animator>(), () => ran = true, 1);

        Object.Destroy(owner);
        Host.RunSeconds(2);
        Assert.False(ran);
    }
}
