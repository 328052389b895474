/*
 * Spawns sprite bullets at a cube's position and aims each one at one of the four gather slots in
 * the top banner. Every method first asks StageManager whether the stage gathers its kind; if not,
 * it returns, and the windmill and UFO methods play a destroy effect at the cube instead.
 * Otherwise it instantiates gatherCandyBulletPrefab, places it beside the game panel, and raises
 * the shared FlyingGatherBulletSpriteNum counter. It then fills the bullet's
 * GatherGeneralSpriteBulletScript with the first banner slot holding the method's gather code,
 * that code, and a side taken from the column. Last it sets the child sprite's image and depth.
 * Moving the bullet is left to that script; these methods only configure it, and the counter is
 * the only state they share.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Spawns count candy bullets when the stage gathers candy. cType only chooses the sprite
    /// image, while the script's cubeType is always 716, so every cType is reported under one
    /// gather code.
    /// </summary>
    public void BirthCandyRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType)
    {
        // When candy is not gathered, nothing is spawned and the counter is not touched, so the
        // method can be called on any stage.
        if (!StageManager.GetInstance().IsGatherCandy())
        {
            return;
        }

        // One bullet per pass, and a count of 0 or less spawns nothing. All bullets start at the
        // same point, but in column 4 each pass rolls its own side, so a batch can split. Example:
        // count 3 at xCo 4 might give LeftFlag true, false, true.
        for (int c = 0; c < count; c++)
        {
            // Every method in this file builds its bullet from this same prefab; only the name,
            // gather code, target, side and sprite differ.
            GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
            // The bullet is made a sibling of the game panel rather than its child, so later
            // changes to the panel's own transform do not carry it along.
            tempObject1.transform.parent = _gamePanel.transform.parent;
            tempObject1.name = "GatherCandyBullet";
            // The world position is set first, and the z shift below works on the local position
            // after that. Swapping the two steps would let the world assignment overwrite the
            // shift.
            tempObject1.transform.position = cubePos;
            // Keeps the local x and y that came from cubePos and lowers the local z by 10.
            // Example: a local z of 0 becomes -10.
            tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
            // Unity's parent setter keeps world scale by changing localScale, so this reset has to
            // come after reparenting for the bullet to take the scale of its new parent.
            tempObject1.transform.localScale = new Vector3(1, 1, 1);
            // The prefab must carry this script. Otherwise the as-cast gives null and the first
            // field assignment below throws.
            GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            // Raised once per bullet, on the instance from GetInstance(). Nothing in this file
            // lowers it again.
            GetInstance().FlyingGatherBulletSpriteNum += 1;
            // Checks banner slots 1 to 4 in that order for gather type 716, and the first match
            // becomes the flight target. If two slots held 716, the lower-numbered one would win.
            // If none does, targetTransform keeps whatever the prefab gave it.
            if (StageManager.GetInstance().GetGatherType(1) == 716)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(2) == 716)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(3) == 716)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(4) == 716)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }
            // The gather code goes to the script, not cType, so the bullet's type does not depend
            // on which sprite it shows.
            tempBulletScript.cubeType = 716;
            // Side rule by column: xCo below 4 gives LeftFlag false, above 4 gives true, and
            // exactly 4 is a coin toss. Example: xCo 2 gives false and xCo 6 gives true.
            if (xCo < 4)
            {
                tempBulletScript.LeftFlag = false;
            }
            else if (xCo == 4)
            {
                // Unity's integer Random.Range leaves out its upper bound, so this returns 1 or 2,
                // and each side comes up half the time.
                tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
            }
            else
            {
                tempBulletScript.LeftFlag = true;
            }
            // Reads the UISprite on the prefab's child named s. If that child is missing, Find
            // returns null and this line throws.
            UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
            // The integer is appended as-is. Example: cType 3 selects the sprite CandyBullet3.
            s.spriteName = "CandyBullet" + cType.ToString();
            // A shared depth constant, so every bullet from this file is drawn at the same NGUI
            // depth.
            s.depth = GATHER_BULLET_DEPTH;
        }
    }

    /// <summary>
    /// Spawns count bullets for gather code 948 with a fixed sprite. It follows the candy flow but
    /// also writes the script's Output field.
    /// </summary>
    public void BirthTwoLightBullet(int xCo, int yCo, Vector3 cubePos, int count)
    {
        // Returns quietly with no fallback effect when the stage does not gather this kind.
        if (!StageManager.GetInstance().IsGatherTwoLight())
        {
            return;
        }

        // A count of 0 or less makes no bullets. Each copy starts at cubePos and, in column 4,
        // rolls its own side.
        for (int c = 0; c < count; c++)
        {
            GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
            tempObject1.transform.parent = _gamePanel.transform.parent;
            // Only the object's name marks it as this kind; the prefab is the candy one.
            tempObject1.name = "GatherTwoLightBullet";
            tempObject1.transform.position = cubePos;
            tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
            tempObject1.transform.localScale = new Vector3(1, 1, 1);
            GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            // Counted per copy. Example: count 2 raises the counter by 2.
            GetInstance().FlyingGatherBulletSpriteNum += 1;
            // The first slot from 1 to 4 whose gather type is 948 becomes the target. If no slot
            // matches, the prefab's target stays.
            if (StageManager.GetInstance().GetGatherType(1) == 948)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(2) == 948)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(3) == 948)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            }
            else if (StageManager.GetInstance().GetGatherType(4) == 948)
            {
                tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }
            // Always 948, whatever cube produced the bullet.
            tempBulletScript.cubeType = 948;
            // Only this method writes Output, and it sets it to 1. Every other method leaves the
            // prefab's value in place.
            tempBulletScript.Output = 1;
            // Same column split: below 4 is false, above 4 is true, and 4 is random for each copy.
            if (xCo < 4)
            {
                tempBulletScript.LeftFlag = false;
            }
            else if (xCo == 4)
            {
                tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
            }
            else
            {
                tempBulletScript.LeftFlag = true;
            }
            UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
            // A fixed image, since this method takes no type argument for the sprite.
            s.spriteName = "CubeLightOn";
            s.depth = GATHER_BULLET_DEPTH;
        }
    }

    /// <summary>
    /// Spawns exactly one bullet for gather code 752. cType picks between a universal image and a
    /// numbered image but does not change the code.
    /// </summary>
    public void BirthAHatRandom(int xCo, int yCo, Vector3 cubePos, int cType)
    {
        // With this kind not gathered, no bullet is made and no effect is played.
        if (!StageManager.GetInstance().IsGatherHat())
        {
            return;
        }

        // There is no count loop here, unlike the candy and two-light methods: one call always
        // makes at most one bullet.
        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherHatBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Raised by exactly one to match the single spawn.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 752.
        if (StageManager.GetInstance().GetGatherType(1) == 752)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 752)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 752)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 752)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        // cType does not reach the script; only the sprite below depends on it.
        tempBulletScript.cubeType = 752;
        // Column 4 is the only column where the side is random; every other column gives a fixed
        // side.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // cType 0 selects the universal image, and any other value is written into the name with
        // no separator before Gather. Example: cType 2 gives CubeHat_2Gather.
        if (cType == 0)
        {
            s.spriteName = "CubeHat_universal_Gather";
        }
        else
        {
            s.spriteName = "CubeHat_" + cType.ToString() + "Gather";
        }
        // Set after the sprite name, at the same depth as every other bullet from this file.
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 765 with a fixed sprite. There is no type argument, so
    /// every call looks the same apart from its side.
    /// </summary>
    public void BirthABowlingRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns without a bullet or an effect when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherBowling())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherBowlingBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Raised before the target lookup, whether or not a slot matches.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 765.
        if (StageManager.GetInstance().GetGatherType(1) == 765)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 765)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 765)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 765)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 765;
        // Example: xCo 0 through 3 all give LeftFlag false, and xCo 5 and up give true.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // This sprite name is used as-is, with no variant per cube.
        s.spriteName = "CubeBowling-Gather";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 769. The object and its sprite both use the name
    /// CubePanGather.
    /// </summary>
    public void BirthAPanRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns with no fallback effect when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherPan())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "CubePanGather";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // One increment per call, because exactly one bullet is made.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 769.
        if (StageManager.GetInstance().GetGatherType(1) == 769)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 769)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 769)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 769)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 769;
        // Column 4 gives a random side; other columns give a fixed side.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        s.spriteName = "CubePanGather";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 773, using the bear sprite set below.
    /// </summary>
    public void BirthABearRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns with nothing spawned when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherBear())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "CubePanGather";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // One increment for the single bullet.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 773.
        if (StageManager.GetInstance().GetGatherType(1) == 773)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 773)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 773)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 773)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 773;
        // Example: xCo 4 gives LeftFlag true or false with equal odds.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // A fixed image for every call.
        s.spriteName = "CubeBearGather";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 759. Unlike most methods here, it has a visible outcome
    /// even when the kind is not gathered.
    /// </summary>
    public void BirthAWindmillRandom(int xCo, int yCo, Vector3 cubePos, int cType)
    {
        if (!StageManager.GetInstance().IsGatherWindmill())
        {
            // On this path the destroy effect plays at cubePos and the method returns. No bullet
            // is made and the counter is not raised.
            PlayWindmillDestroyEffect(cubePos);
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherWindmillBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Reached only when the stage gathers this kind, so the counter counts real bullets only.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 759.
        if (StageManager.GetInstance().GetGatherType(1) == 759)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 759)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 759)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 759)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 759;
        // Same column split as the other methods: below 4 is false, above 4 is true, and 4 is
        // random.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // The sprite name is fixed.
        s.spriteName = "CubeWindmill-full";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 747 with a fixed sprite.
    /// </summary>
    public void BirthAPiggyBulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns quietly, with no effect, when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherPiggy())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherPiggyBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Raised once for the single bullet.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 747.
        if (StageManager.GetInstance().GetGatherType(1) == 747)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 747)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 747)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 747)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 747;
        // Example: xCo 7 gives LeftFlag true.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        s.spriteName = "CubePiggyGather";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 787 with a fixed sprite.
    /// </summary>
    public void BirthASpreadIceBulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns with nothing spawned when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherSpreadIce())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherSpreadIceBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 787.
        if (StageManager.GetInstance().GetGatherType(1) == 787)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 787)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 787)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 787)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 787;
        // Column 4 rolls a side; other columns take a fixed one.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        s.spriteName = "CubeSpreadIce";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 666. The cubeType parameter only picks the sprite; the
    /// script field of the same name is always set to 666.
    /// </summary>
    public void BirthAFoamBulletRandom(int xCo, int yCo, Vector3 cubePos, int cubeType)
    {
        // Returns with no bullet and no effect when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherFoam())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherFoamBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 666.
        if (StageManager.GetInstance().GetGatherType(1) == 666)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 666)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 666)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 666)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        // This is the script's field, not the parameter, so the gather code does not vary with the
        // sprite chosen below.
        tempBulletScript.cubeType = 666;
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // cubeType 0 selects the normal image; any other value is written into the name. Example:
        // 4 gives CubeFoam_4_1.
        if (cubeType == 0)
        {
            s.spriteName = "CubeFoam_normal_1";
        }
        else
        {
            s.spriteName = "CubeFoam_" + cubeType + "_1";
        }
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 702 with a fixed sprite.
    /// </summary>
    public void BirthAFoamFixBulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns quietly when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherFoamFix())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherFoamFixBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 702.
        if (StageManager.GetInstance().GetGatherType(1) == 702)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 702)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 702)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 702)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 702;
        // Example: xCo 3 gives LeftFlag false.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        s.spriteName = "CubeFoam_Fix_1";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 663 with a fixed sprite.
    /// </summary>
    public void BirthASuperBlockBulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns without spawning when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherSuperBlock())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherSuperBlockBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 663.
        if (StageManager.GetInstance().GetGatherType(1) == 663)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 663)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 663)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 663)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 663;
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // The sprite name is fixed for every call.
        s.spriteName = "CubePowerSuper";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 786 with a fixed sprite.
    /// </summary>
    public void BirthABomb5BulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        // Returns without spawning when this kind is not gathered.
        if (!StageManager.GetInstance().IsGatherBomb5())
        {
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherBomb5Bullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 786.
        if (StageManager.GetInstance().GetGatherType(1) == 786)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 786)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 786)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 786)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 786;
        // Column 4 is random; other columns take a fixed side.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        s.spriteName = "CubePowerBomb5";
        s.depth = GATHER_BULLET_DEPTH;
    }

    /// <summary>
    /// Spawns one bullet for gather code 751. Like the windmill method, it plays a destroy effect
    /// when the kind is not gathered.
    /// </summary>
    public void BirthAUFOBulletRandom(int xCo, int yCo, Vector3 cubePos)
    {
        if (!StageManager.GetInstance().IsGatherUFO())
        {
            // Plays the effect at cubePos, then returns without a bullet and without raising the
            // counter.
            PlayUFODestroyEffect(cubePos);
            return;
        }

        GameObject tempObject1 = Instantiate(gatherCandyBulletPrefab);
        tempObject1.transform.parent = _gamePanel.transform.parent;
        tempObject1.name = "GatherUFOBullet";
        tempObject1.transform.position = cubePos;
        tempObject1.transform.localPosition = new Vector3(tempObject1.transform.localPosition.x, tempObject1.transform.localPosition.y, tempObject1.transform.localPosition.z - 10.0f);
        tempObject1.transform.localScale = new Vector3(1, 1, 1);
        GatherGeneralSpriteBulletScript tempBulletScript = tempObject1.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // Reached only after the gate passes, so a skipped bullet is never counted.
        GetInstance().FlyingGatherBulletSpriteNum += 1;
        // Targets the first of slots 1 to 4 whose gather type is 751.
        if (StageManager.GetInstance().GetGatherType(1) == 751)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(2) == 751)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(3) == 751)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (StageManager.GetInstance().GetGatherType(4) == 751)
        {
            tempBulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }
        tempBulletScript.cubeType = 751;
        // Example: xCo 4 gives either side with equal odds.
        if (xCo < 4)
        {
            tempBulletScript.LeftFlag = false;
        }
        else if (xCo == 4)
        {
            tempBulletScript.LeftFlag = Random.Range(1, 3) == 1 ? true : false;
        }
        else
        {
            tempBulletScript.LeftFlag = true;
        }
        UISprite s = tempObject1.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        // The sprite name is fixed, and the depth below matches every other bullet from this file.
        s.spriteName = "CubeUFOGather";
        s.depth = GATHER_BULLET_DEPTH;
    }
}
