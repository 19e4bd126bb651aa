/*
 * Checks that SetVolumeControlStream hands each StreamType to the current activity as an int, with
 * StreamMusic arriving as 3 and Default as int.MinValue.
 */
using UnityEngine;
using Xunit;

public class AndroidVolumeControlsTests
{
    [Fact]
    public void EachStreamTypeReachesTheActivityAsAndroidsValue()
    {
        AndroidVolumeControls.SetVolumeControlStream(AndroidVolumeControls.StreamType.StreamMusic);
        Assert.Equal(3, AndroidDevice.UnityPlayer.currentActivity.getVolumeControlStream());
        AndroidVolumeControls.SetVolumeControlStream(AndroidVolumeControls.StreamType.Default);
        Assert.Equal(int.MinValue, AndroidDevice.UnityPlayer.currentActivity.getVolumeControlStream());
    }
}
