/*
 * Checks that BallSpriteSpawner places a reshaped copy of the ball prefab under itself and gives
 * the copy's Pislogas to the game's ball. Also checks that DestroySprite removes only the most
 * recent copy.
 */
using UnityEngine;
using Xunit;

public class BallSpriteSpawnerTests
{
    [Fact]
    public void TheCopySitsUnderTheSpawnerAndTheBallHoldsItsPislogas()
    {
        TestScene test = new TestScene(false);
        BallSpriteSpawner spawner = test.scene.spawner;
        spawner.transform.localPosition = new Vector3(10f, 20f, 0f);
        test.scene.ballPrefab.transform.localPosition = new Vector3(5f, 5f, 5f);
        test.scene.ballPrefab.transform.localScale = new Vector3(3f, 3f, 3f);
        test.scene.ballPrefab.width = 1f;

        // The prefab's offset (5,5,5), scale 3 and width 1 must not carry over, so the copy sits
        // on the spawner's own position at scale 1, sized 32 by 16.
        spawner.SpawnSprite(test.scene.ballPrefab, new Vector2(32f, 16f));
        PackedSprite copy = spawner.gameObject.GetComponentsInChildren<PackedSprite>()[0];
        Assert.NotSame(test.scene.ballPrefab, copy);
        Assert.Same(spawner.transform, copy.transform.parent);
        Assert.Equal(10f, copy.transform.position.x);
        Assert.Equal(20f, copy.transform.position.y);
        Assert.Equal(0f, copy.transform.position.z);
        Assert.Equal(1f, copy.transform.localScale.x);
        Assert.Equal(32f, copy.width);
        Assert.Equal(16f, copy.height);
        Assert.Equal(5, copy.gameObject.layer);
        // The ball must animate the copy, not the prefab it came from.
        Assert.Same(copy.GetComponent<Pislogas>(), CGame.gamelogic.ball.anims);
        Assert.NotSame(test.scene.ballPrefab.GetComponent<Pislogas>(), CGame.gamelogic.ball.anims);
    }

    [Fact]
    public void DestroySpriteRemovesOnlyTheLatestCopy()
    {
        TestScene test = new TestScene(false);
        test.scene.spawner.SpawnSprite(test.scene.ballPrefab);
        test.scene.spawner.SpawnSprite(test.scene.ballPrefab);
        PackedSprite[] copies = test.scene.spawner.gameObject.GetComponentsInChildren<PackedSprite>();
        test.scene.spawner.DestroySprite();
        // Unity's bool conversion is false once an object is destroyed, so the first copy survives
        // while the second is gone along with its GameObject.
        Assert.True(copies[0]);
        Assert.False(copies[1]);
        Assert.False(copies[1].gameObject);
    }
}
