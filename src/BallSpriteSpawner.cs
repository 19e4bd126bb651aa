using UnityEngine;

public class BallSpriteSpawner : MonoBehaviour {
    public Vector2 spriteDimensions;

    // Set inspectorde ki, ez egyezzen meg a spritesheetben (genbol v prefab!!!) levo animaciok size-aval
    private PackedSprite spawnedSprite;

    public void SpawnSprite(PackedSprite spritePrefab) {
        SpawnSprite(spritePrefab, spriteDimensions);
    }

    public void SpawnSprite(PackedSprite spritePrefab, Vector2 dimensions) {

        // The copy is reparented and reset to local zero and unit scale, so its world placement
        // follows this spawner.
        PackedSprite newSprite = Instantiate(spritePrefab, Vector3.zero, Quaternion.identity);

        newSprite.transform.parent = transform;
        newSprite.transform.localPosition = Vector3.zero;
        newSprite.transform.localScale = Vector3.one;

        // Width and height override the prefab's values with the given dimensions.
        newSprite.width = dimensions.x;
        newSprite.height = dimensions.y;

        // valahogy a layert at kell vinni
        newSprite.gameObject.layer = this.gameObject.layer;
        // Only the latest sprite is tracked; a second spawn leaves the earlier one in place and
        // out of reach of DestroySprite.
        spawnedSprite = newSprite;

        // FONTOS: a gamelogic ball sprite-jat hozza kell contextelni a gamelogicba, hogy a kontroller
        // mukodjon

        if(CGame.gamelogic != null)
            CGame.gamelogic.ball.anims = newSprite.GetComponent<Pislogas>();    
    }

    public void DestroySprite() {
        if(spawnedSprite != null)
            Destroy(spawnedSprite.gameObject);
    }
   
}
