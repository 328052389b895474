/*
 * Builds and later refreshes the background sprites under the board, each one a clone of
 * cubeBackgroundPrefab parented to _backgroundTilePanel. GenerateGameTileBackground walks every
 * cell once and asks StageManager which layers that cell gets: a dark shadow square, a floor tile,
 * a drop shadow when borders are off, and border strips along the edges of the valid area when
 * borders are on. UpdateGameFrameColors walks the grid again and updates cells the stage marks
 * with a color frame. It picks the frame sprite from the cube type and slides the frame sideways
 * to match the cube's random index. GetBackgroundFrameColorSprite hands out one of those frame
 * sprites.
 */
using UnityEngine;


 
public partial class GameEngine : MonoBehaviour
{
    // Generate blocks of background.
    void GenerateGameTileBackground()
    {
		// x is the row and drives the vertical position; y is the column and drives the horizontal
		// one.
		for (int x = 0; x < row; x++)
		{
			for (int y = 0; y < colum; y++)
			{
				//生成左右倾斜留下的空白阴影部分
				if (!StageManager.GetInstance().BackgroundWallNoBg(x,y))
				{
					// Every branch leaves frame at 15, so the shadow square is 72 + 2 * 15 = 102
					// units wide and shifted -15 on both axes. Cell (2, 3) lands at (3 * 72 - 15,
					// 2 * 72 - 15) = (201, 129).
					int frame = 15;
					
					if(acturalColum > 8)
						frame = 15;
					else
						frame = 15;
						
					GameObject backgroundTile = Instantiate(cubeBackgroundPrefab);
					backgroundTile.transform.parent = _backgroundTilePanel.transform;
					backgroundTile.transform.localScale = new Vector3(tileWidth + frame*2, tileHeight + frame*2, 1);
					backgroundTile.transform.localPosition = new Vector3((y * tileWidth) - frame, (x * tileHeight) - frame, 1);

					backgroundTile.name = "BgShadow";
					
					UISprite backgroundTileSprite = backgroundTile.GetComponent(typeof(UISprite)) as UISprite;
					// Whenever a floor tile is built for the same cell, it overwrites this entry.
					// The array ends up holding the floor sprite there, and holds this shadow
					// sprite only for wall-single or sun cells.
					_backgroundTileBlockSprite[x, y] = backgroundTileSprite;
					backgroundTileSprite.spriteName = "CubeShadow";
					// Depth -1 draws this shadow behind the floor tile at depth 10 and in front of
					// the drop shadow at -2.
					backgroundTileSprite.depth = -1;
					backgroundTileSprite.alpha = 0.8f;
					
				}
				
				//生成倾斜背景地砖
				if (!StageManager.GetInstance().BackgroundWallSingle(x,y) && !StageManager.GetInstance().BackgroundSun(x,y) && !StageManager.GetInstance().BackgroundWallNoBg(x,y))
				{
					
					// Floor tiles go only where the stage has no single wall, sun or no-background
					// mark; they keep the plain 72x72 size at the cell's own position.
					GameObject backgroundTile = Instantiate(cubeBackgroundPrefab);
					//赋值父节点
					backgroundTile.transform.parent = _backgroundTilePanel.transform;
					//缩放大小
					backgroundTile.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					//设置位置
					backgroundTile.transform.localPosition = new Vector3(y * tileWidth, x * tileHeight, 1);


					UISprite backgroundTileSprite = backgroundTile.GetComponent(typeof(UISprite)) as UISprite;
					_backgroundTileBlockSprite[x, y] = backgroundTileSprite;
					_backgroundBlockObjs[x,y] = backgroundTile;

                    UISprite backgroundTileSprite1 = backgroundTile.GetComponent(typeof(UISprite)) as UISprite;
                    // tileBgType 1 picks CubeBg2 and every other value picks CubeBg3; both (x + y)
                    // parities get the same name.
                    if (tileBgType == 1)
                    {
                        if ((x + y) % 2 == 0)
                        {
                            backgroundTileSprite1.spriteName = "CubeBg2";
                        }
                        else
                        {
                            backgroundTileSprite1.spriteName = "CubeBg2";
                        }
                    }
                    else if (tileBgType == 2)
                    {
                        if ((x + y) % 2 == 0)
                        {
                            backgroundTileSprite1.spriteName = "CubeBg3";
                        }
                        else
                        {
                            backgroundTileSprite1.spriteName = "CubeBg3";
                        }
                    }
                    else
                    {
                        if ((x + y) % 2 == 0)
                        {
                            backgroundTileSprite1.spriteName = "CubeBg3";
                        }
                        else
                        {
                            backgroundTileSprite1.spriteName = "CubeBg3";
                        }
                    }
   
                    backgroundTileSprite1.color = new Color(0.7f,0.7f,0.7f,1);
                    // The final tint is white, leaving the tile's own colors as drawn.
                    backgroundTileSprite1.color = new Color(1.0f,1.0f,1.0f,1);

                    backgroundTileSprite.depth = 10;

					// A drop shadow is built only when borders are off. It is 15 units larger and
					// 15 units lower than the tile, so cell (2, 3) gets an 87x87 sprite at (216,
					// 129).
					if (!displayTileBgBorder)
					{
						GameObject backgroundTileShadow = Instantiate(cubeBackgroundPrefab);
						//赋值父节点
						backgroundTileShadow.transform.parent = _backgroundTilePanel.transform;
						//缩放大小
                        backgroundTileShadow.transform.localScale = new Vector3(tileWidth+15, tileHeight+15, 1);
						//设置位置
                        backgroundTileShadow.transform.localPosition = new Vector3(y * tileWidth, x * tileHeight - 15, 1);
						
						UISprite backgroundTileShadowSprite = backgroundTileShadow.GetComponent(typeof(UISprite)) as UISprite;
						
						// tileBgType 1, 2 and any other value choose the tileBg1, tileBg3 and
						// tileBg5 shadow sprites.
						if (tileBgType == 1)
							backgroundTileShadowSprite.spriteName = "tileBg1-Shadow";
						else if (tileBgType == 2)
							backgroundTileShadowSprite.spriteName = "tileBg3-Shadow";
						else
							backgroundTileShadowSprite.spriteName = "tileBg5-Shadow";
						backgroundTileShadowSprite.depth = -2;
					
						backgroundTileShadowSprite.color = new Color(0.7f,0.7f,0.7f,1);
						// The final tint scales the shadow's colors to 35%.
						backgroundTileShadowSprite.color = new Color(0.35f,0.35f,0.35f,1);
					}
				}
				
				//为四周加上边框,这里分底部,顶部,左部,右部四个部分进行
				if (displayTileBgBorder && !NotValidCube(x,y))
				{
					// s1 and s2 pick the two ends of the strip sprite. Each is 3 when the diagonal
					// cell past that end is valid, 1 when the cell beside this one along the edge
					// is valid, and 2 when neither is. Every edge sets both before use, so no
					// value carries over from a previous edge.
					int s1 = 1;
					int s2 = 1;
					
					// 为了减少开放区域和背景的间隔,所以往外移除9个单位
					int step = 9;
					
					//底部边缘
					if (NotValidCube(x-1,y))
					{
						if (!NotValidCube(x-1,y+1))
						{
							s1 = 3;
						}
						else if (!NotValidCube(x,y+1))
						{
							s1 = 1;
						}
						else
						{
							s1 = 2;
						}
						
						if (!NotValidCube(x-1,y-1))
						{
							s2 = 3;
						}
						else if (!NotValidCube(x,y-1))
						{
							s2 = 1;
						}
						else
						{
							s2 = 2;
						}
						
						
						//底部边框
						GameObject backgroundTileBottom = Instantiate(cubeBackgroundPrefab);
						//赋值父节点
						backgroundTileBottom.transform.parent = _backgroundTilePanel.transform;
						//赋值name
						backgroundTileBottom.name = "bottomBoarder"+x+"_"+y;
						// Only this second name stays, so every border object ends up named
						// GameBoarder.
						backgroundTileBottom.name = "GameBoarder";
						
						//缩放大小
						UISprite backgroundTileBottomSprite = backgroundTileBottom.GetComponent(typeof(UISprite)) as UISprite;
						// Example: a valid diagonal at (x-1, y+1) and no valid cell at (x, y-1) or
						// (x-1, y-1) give s1 = 3 and s2 = 2, so the sprite is TileBorder_3_2.
						backgroundTileBottomSprite.spriteName = "TileBorder_"+s1+"_"+s2;
						backgroundTileBottomSprite.color = tileBorderColor;
						backgroundTileBottomSprite.MarkAsChanged();
						backgroundTileBottomSprite.MakePixelPerfect();
						
						// 固定长宽比
						UISprite sprite = backgroundTileBottomSprite.gameObject.transform.GetComponent(typeof(UISprite)) as UISprite;
						// The fixed 91x18 scale replaces whatever size MakePixelPerfect set, so
						// every strip has the same proportions whatever its end pieces are.
						sprite.transform.localScale = new Vector3(91,18,1);
						

						//设置位置
						backgroundTileBottom.transform.localPosition = new Vector3((y + 1) * tileWidth + step, x * tileHeight, 1);
												
						// The bottom strip sits at ((y + 1) * 72 + step, x * 72) before this turn;
						// for cell (2, 3) that is (297, 144).
						backgroundTileBottom.transform.Rotate(new Vector3(0,0,1),180);
						
					}
					
					//顶部边框
					if (NotValidCube(x+1,y))
					{
						// The top edge reads column y-1 for s1 and y+1 for s2, the reverse of the
						// bottom edge. Its strip is not rotated and sits at (y * 72 - 9, (x + 1) *
						// 72), so cell (2, 3) gives (207, 216).
						if (!NotValidCube(x+1,y-1))
						{
							s1 = 3;
						}
						else if (!NotValidCube(x,y-1))
						{
							s1 = 1;
						}
						else
						{
							s1 = 2;
						}
						
						if (!NotValidCube(x+1,y+1))
						{
							s2 = 3;
						}
						else if (!NotValidCube(x,y+1))
						{
							s2 = 1;
						}
						else
						{
							s2 = 2;
						}
						
						
						//顶部边框
						GameObject backgroundTileTop = Instantiate(cubeBackgroundPrefab);
						//赋值父节点
						backgroundTileTop.transform.parent = _backgroundTilePanel.transform;
						//赋值name
						backgroundTileTop.name = "topBoarder"+x+"_"+y;
						backgroundTileTop.name = "GameBoarder";
						
						//缩放大小
						UISprite backgroundTileTopSprite = backgroundTileTop.GetComponent(typeof(UISprite)) as UISprite;
						backgroundTileTopSprite.spriteName = "TileBorder_"+s1+"_"+s2;
						backgroundTileTopSprite.color = tileBorderColor;
						backgroundTileTopSprite.MarkAsChanged();
						backgroundTileTopSprite.MakePixelPerfect();
						// 固定长宽比
						UISprite sprite = backgroundTileTopSprite.gameObject.transform.GetComponent(typeof(UISprite)) as UISprite;
						sprite.transform.localScale = new Vector3(91,18,1);
						//设置位置
						backgroundTileTop.transform.localPosition = new Vector3((y) * tileWidth - step, (x + 1) * tileHeight, 1);
						
					}
					
					//左侧边框
					if (NotValidCube(x,y-1))
					{
						// The left edge checks the row below (x-1) for s1 and the row above (x+1)
						// for s2. Its strip is placed at (y * 72, x * 72 - 9) and turned 90
						// degrees, so cell (2, 3) gives (216, 135).
						if (!NotValidCube(x-1,y-1))
						{
							s1 = 3;
						}
						else if (!NotValidCube(x-1,y))
						{
							s1 = 1;
						}
						else
						{
							s1 = 2;
						}
						
						if (!NotValidCube(x+1,y-1))
						{
							s2 = 3;
						}
						else if (!NotValidCube(x+1,y))
						{
							s2 = 1;
						}
						else
						{
							s2 = 2;
						}
						
						
						//左侧边框
						GameObject backgroundTileLeft = Instantiate(cubeBackgroundPrefab);
						//赋值父节点
						backgroundTileLeft.transform.parent = _backgroundTilePanel.transform;
						//赋值name
						backgroundTileLeft.name = "leftBoarder"+x+"_"+y;
						backgroundTileLeft.name = "GameBoarder";
						
						//缩放大小
						UISprite backgroundTileLeftSprite = backgroundTileLeft.GetComponent(typeof(UISprite)) as UISprite;
						backgroundTileLeftSprite.spriteName ="TileBorder_"+s1+"_"+s2;
						backgroundTileLeftSprite.color = tileBorderColor;
						backgroundTileLeftSprite.MarkAsChanged();
						backgroundTileLeftSprite.MakePixelPerfect();
						// 固定长宽比
						UISprite sprite = backgroundTileLeftSprite.gameObject.transform.GetComponent(typeof(UISprite)) as UISprite;
						sprite.transform.localScale = new Vector3(91,18,1);
						//设置位置
						backgroundTileLeft.transform.localPosition = new Vector3((y) * tileWidth , (x * tileHeight) - step, 1);
						
						backgroundTileLeft.transform.Rotate(new Vector3(0,0,1),90);
						
					}
					
					//右侧边框
					if (NotValidCube(x,y+1))
					{
						// The right edge checks row x+1 for s1 and row x-1 for s2. Its strip is
						// placed at ((y + 1) * 72, (x + 1) * 72 + 9) and turned 270 degrees, so
						// cell (2, 3) gives (288, 225).
						if (!NotValidCube(x+1,y+1))
						{
							s1 = 3;
						}
						else if (!NotValidCube(x+1,y))
						{
							s1 = 1;
						}
						else
						{
							s1 = 2;
						}
						
						if (!NotValidCube(x-1,y+1))
						{
							s2 = 3;
						}
						else if (!NotValidCube(x-1,y))
						{
							s2 = 1;
						}
						else
						{
							s2 = 2;
						}
						
						
						//右侧边框
						GameObject backgroundTileRight = Instantiate(cubeBackgroundPrefab);
						//赋值父节点
						backgroundTileRight.transform.parent = _backgroundTilePanel.transform;
						//赋值name
						backgroundTileRight.name = "rightBoarder"+x+"_"+y;
						backgroundTileRight.name = "GameBoarder";
						//缩放大小
						UISprite backgroundTileRightSprite = backgroundTileRight.GetComponent(typeof(UISprite)) as UISprite;
						backgroundTileRightSprite.spriteName = "TileBorder_"+s1+"_"+s2;
						backgroundTileRightSprite.color = tileBorderColor;
						backgroundTileRightSprite.MarkAsChanged();
						backgroundTileRightSprite.MakePixelPerfect();
						// 固定长宽比
						UISprite sprite = backgroundTileRightSprite.gameObject.transform.GetComponent(typeof(UISprite)) as UISprite;
						sprite.transform.localScale = new Vector3(91,18,1);
						
						//设置位置
						backgroundTileRight.transform.localPosition = new Vector3((y + 1) * tileWidth, (x + 1) * tileHeight+ step, 1);
												
						backgroundTileRight.transform.Rotate(new Vector3(0,0,1),270);
					}
				}
			}
		}

    }
	
	
	
	/// <summary>
	/// Returns the UISprite of a cell's color frame, or null when the stage gives that cell no
	/// color frame or no frame object is stored there, so callers must check for null.
	/// </summary>
	public UISprite GetBackgroundFrameColorSprite(int xCo,int yCo)
	{
		if(StageManager.GetInstance().BackgroundFrameColor(xCo,yCo) && _backgroundFrameColor[xCo,yCo] != null)
		{
			return _backgroundFrameColor[xCo,yCo].GetComponent(typeof(UISprite)) as UISprite;
		}
		
		return null;
	}
	
	public void UpdateGameFrameColors()
	{
		
		// Only cells that have both a stage color-frame mark and a stored frame object are
		// touched; each gets a sprite from its cube type and a horizontal offset from its cube's
		// random index.
		for (int x = 0; x < row; x++)
		{
			for (int y = 0; y < colum; y++)
			{
                if (StageManager.GetInstance().BackgroundFrameColor(x, y) && _backgroundFrameColor[x, y] != null)
                {
                    UISprite rSprite = _backgroundFrameColor[x, y].GetComponent(typeof(UISprite)) as UISprite;
                    int currentIndex = GetCubeTypeEx(x, y);
                    // Types 1 to 6 map to CubeColorMusk1 to CubeColorMusk5, with 2 and 3 sharing
                    // CubeColorMusk2; any other value leaves the sprite name as it was.
                    switch (currentIndex)
                    {
                        case 1:
                            rSprite.spriteName = "CubeColorMusk1";
                            break;
                        case 2:
                            rSprite.spriteName = "CubeColorMusk2";
                            break;
                        case 3:
                            rSprite.spriteName = "CubeColorMusk2";
                            break;
                        case 4:
                            rSprite.spriteName = "CubeColorMusk3";
                            break;
                        case 5:
                            rSprite.spriteName = "CubeColorMusk4";
                            break;
                        case 6:
                            rSprite.spriteName = "CubeColorMusk5";
                            break;
                    }

                    // 每种颜色的方块位置是不一样的 ， 所以这里动态调整框图的位置 ， 而不是改很多张图
                    GameCube currentCube = GetCubeScriptWithTarget(x, y);
                    // With no cube script, the frame keeps its current position.
                    if (currentCube != null)
                    {
                        // Indices 1 to 5 shift the frame by -9, -4.5, 0, +4.5 and +9 units from y
                        // * tileWidth, so index 4 in column 3 puts it at 220.5. The y and z
                        // coordinates stay as they were.
                        switch (currentCube.GetCubeRandomIndex())
                        {
                            case 1:
                                rSprite.transform.localPosition = new Vector3(y * tileWidth - 9, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                            case 2:
                                rSprite.transform.localPosition = new Vector3(y * tileWidth - 4.5f, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                            case 3:
                                rSprite.transform.localPosition = new Vector3(y * tileWidth, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                            case 4:
                                rSprite.transform.localPosition = new Vector3(y * tileWidth + 4.5f, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                            case 5:
                                rSprite.transform.localPosition = new Vector3(y * tileWidth + 9, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                            default:
                                // Any other index sets x to 0 itself, not to an offset from the
                                // column.
                                rSprite.transform.localPosition = new Vector3(0, rSprite.transform.localPosition.y, rSprite.transform.localPosition.z);
                                break;
                        }
                    }
                }
			}
		}
		
	}
}
