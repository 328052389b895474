/*
 * Classifies a cube by its integer _type code and drives the per-cube visuals for holes, cases,
 * chains and mines. The Is... predicates are single equality or membership checks on _type, and
 * each grouped predicate spells out the union of its numbered variants, so the two only agree if
 * their codes are edited together. The Enable... methods set state fields, switch the type through
 * SetCubeType and lazily create an overlay label or particle that later calls reuse. The
 * ...MoveInStart methods spawn a sprite offset from the cube and tween it to the centre over 0.3
 * s. iTween then calls the matching completion method by name on this GameObject, which destroys
 * the sprite and updates counts, type or engine state.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Foam predicates map five blocks of six onto the consecutive codes 684–713. Each block (4, 5,
	/// 6, Fix, Fix2) starts six above the previous one, and the suffix adds its index minus one, so
	/// IsFoamCube_5_3 is 690 + 2 = 692.
	/// </summary>
	public bool IsFoamCube_4_1()
	{
		if (this._type == 684) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_4_2()
	{
		if (this._type == 685) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_4_3()
	{
		if (this._type == 686) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_4_4()
	{
		if (this._type == 687) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_4_5()
	{
		if (this._type == 688) {
			return true;
		}
		return false;
	}
	
	public bool IsFoamCube_4_6()
	{
		if (this._type == 689) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Block 5 starts at 690, directly after 4_6 at 689.
	/// </summary>
	public bool IsFoamCube_5_1()
	{
		if (this._type == 690) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_5_2()
	{
		if (this._type == 691) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_5_3()
	{
		if (this._type == 692) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_5_4()
	{
		if (this._type == 693) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_5_5()
	{
		if (this._type == 694) {
			return true;
		}
		return false;
	}
	
	public bool IsFoamCube_5_6()
	{
		if (this._type == 695) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_6_1()
	{
		if (this._type == 696) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_6_2()
	{
		if (this._type == 697) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_6_3()
	{
		if (this._type == 698) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_6_4()
	{
		if (this._type == 699) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_6_5()
	{
		if (this._type == 700) {
			return true;
		}
		return false;
	}
	
	public bool IsFoamCube_6_6()
	{
		if (this._type == 701) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The Fix block covers 702–707, continuing straight on from 6_6 at 701.
	/// </summary>
	public bool IsFoamCube_Fix_1()
	{
		if (this._type == 702) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix_2()
	{
		if (this._type == 703) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix_3()
	{
		if (this._type == 704) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix_4()
	{
		if (this._type == 705) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix_5()
	{
		if (this._type == 706) {
			return true;
		}
		return false;
	}
	
	public bool IsFoamCube_Fix_6()
	{
		if (this._type == 707) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The Fix2 block covers 708–713; 713 is the highest foam code.
	/// </summary>
	public bool IsFoamCube_Fix2_1()
	{
		if (this._type == 708) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix2_2()
	{
		if (this._type == 709) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix2_3()
	{
		if (this._type == 710) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix2_4()
	{
		if (this._type == 711) {
			return true;
		}
		return false;
	}

	public bool IsFoamCube_Fix2_5()
	{
		if (this._type == 712) {
			return true;
		}
		return false;
	}
	
	public bool IsFoamCube_Fix2_6()
	{
		if (this._type == 713) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of the four single bomb checks below, with codes 111, 136, 161 and 186, which are 25
	/// apart. Adding a bomb code means updating this list, its single check and IsBombOfCubeType
	/// together.
	/// </summary>
	public bool IsBombCube()
	{
		if (this._type == 111||this._type==136||this._type==161 || this._type ==186) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Bowling, pan and bear each use four consecutive codes in the order base, top, right,
	/// top-right: 765–768, 769–772 and 773–776. Each ...All method is the union of its four single
	/// checks.
	/// </summary>
	public bool IsBowlingCubeAll()
	{
		if (this._type == 765||this._type==766||this._type==767 || this._type ==768) {
			return true;
		}
		return false;
	}

	public bool IsBowlingCube()
	{
		if (this._type == 765) {
			return true;
		}
		return false;
	}

	public bool IsBowlingTopCube()
	{
		if (this._type == 766) {
			return true;
		}
		return false;
	}

	public bool IsBowlingRightCube()
	{
		if (this._type == 767) {
			return true;
		}
		return false;
	}
	
	public bool IsBowlingTopRightCube()
	{
		if (this._type == 768) {
			return true;
		}
		return false;
	}

	public bool IsPanCubeAll()
	{
		if (this._type == 769||this._type==770||this._type==771 || this._type ==772) {
			return true;
		}
		return false;
	}

	public bool IsPanCube()
	{
		if (this._type == 769) {
			return true;
		}
		return false;
	}
	
	public bool IsPanTopCube()
	{
		if (this._type == 770) {
			return true;
		}
		return false;
	}
	
	public bool IsPanRightCube()
	{
		if (this._type == 771) {
			return true;
		}
		return false;
	}
	
	public bool IsPanTopRightCube()
	{
		if (this._type == 772) {
			return true;
		}
		return false;
	}

	public bool IsBearCubeAll()
	{
		if (this._type == 773||this._type==774||this._type==775 || this._type ==776) {
			return true;
		}
		return false;
	}

	public bool IsBearCube()
	{
		if (this._type == 773) {
			return true;
		}
		return false;
	}
	
	public bool IsBearTopCube()
	{
		if (this._type == 774) {
			return true;
		}
		return false;
	}

	public bool IsBearRightCube()
	{
		if (this._type == 775) {
			return true;
		}
		return false;
	}

	public bool IsBearTopRightCube()
	{
		if (this._type == 776) {
			return true;
		}
		return false;
	}

	public bool IsBomb1Cube()
	{
		if (this._type == 111) {
			return true;
		}
		return false;
	}
	
	
	public bool IsBomb2Cube()
	{
		if (this._type == 136) {
			return true;
		}
		return false;
	}
	
	public bool IsBomb3Cube()
	{
		if (this._type == 161) {
			return true;
		}
		return false;
	}
	
	public bool IsBomb5Cube()
	{
		if (this._type == 186) {
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Symmetric pairing. It returns true when this cube is a bomb and targetType is that bomb's
	/// colour, or when targetType is a bomb code and this cube's _type is its colour, so swapping
	/// caller and argument gives the same answer. The pairs are 111 with Red, 136 with Blue, 161
	/// with White and 186 with Yellow. Two bombs, two colours or a mismatched pair return false.
	/// </summary>
	public bool IsBombOfCubeType(int targetType)
	{
		if (this._type == 111&&targetType==(int)GameEngine.CubeType.Red) {
			return true;
		}
		if (this._type == 136&&targetType==(int)GameEngine.CubeType.Blue) {
			return true;
		}
		if (this._type == 161&&targetType==(int)GameEngine.CubeType.White) {
			return true;
		}
		if (this._type == 186 && targetType == (int)GameEngine.CubeType.Yellow) {
			return true;
		}
		
		// Mirrors the four checks above with the roles swapped, covering a colour cube asked about
		// a bomb code.
		if (targetType==111&&this._type == (int)GameEngine.CubeType.Red) {
			return true;
		}
		if (targetType==136&&this._type == (int)GameEngine.CubeType.Blue) {
			return true;
		}
		if (targetType==161&&this._type == (int)GameEngine.CubeType.White) {
			return true;
		}
		if (targetType==186 && this._type == (int)GameEngine.CubeType.Yellow) {
			return true;
		}
		return false;
	}


	public bool IsCloudWall1()
	{
		if (this._type == 96) {
			return true;
		}
		return false;
	}



	public bool IsCloudWall2()
	{
		if (this._type == 97) {
			return true;
		}
		return false;
	}
	

	public bool IsCloudWall3()
	{
		if (this._type == 98) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of the three cloud wall codes 96–98 used by IsCloudWall1–3.
	/// </summary>
	public bool IsCloudWallCube()
	{
		if (this._type == 96||this._type==97||this._type == 98) {
			return true;
		}
		return false;
	}

	public bool IsPigCube()
	{
		if (this._type == 65) {
			return true;
		}
		return false;
	}

	public bool IsWasherCube()
	{
		if (this._type == 714) {
			return true;
		}
		return false;
	}

	public bool IsSoapCube()
	{
		if (this._type == 715) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of the four codes 934–937 that IsFireCube1–4 test one by one.
	/// </summary>
	public bool IsFireCube()
	{
		if (this._type == 934||this._type==935||this._type==936 || this._type ==937) {
			return true;
		}
		return false;
	}

	public bool IsFireCube1()
	{
		if (this._type == 934) {
			return true;
		}
		return false;
	}

	public bool IsFireCube2()
	{
		if (this._type == 935) {
			return true;
		}
		return false;
	}

	public bool IsFireCube3()
	{
		if (this._type == 936) {
			return true;
		}
		return false;
	}

	public bool IsFireCube4()
	{
		if (this._type == 937) {
			return true;
		}
		return false;
	}
    
	public bool IsFlowerCube()
	{
		if (this._type == 36||this._type==37||this._type == 38) {
			return true;
		}
		return false;
	}

	public bool IsPumpkinCube()
	{
		if (this._type == 60||this._type==61||this._type==62 || this._type ==63) {
			return true;
		}
		return false;
	}

	public bool IsHoneyPotCube()
	{
		if (this._type == 87||this._type==88||this._type == 89) {
			return true;
		}
		return false;
	}

	public bool IsCandyBoxCube()
	{
		if (this._type == 717||this._type==718||this._type==719 || this._type ==720) {
			return true;
		}
		return false;
	}

	public bool IsTwoLightCube()
	{
		if (this._type == 947) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Candy pot codes 721–744 form six pots of four levels. Pot n covers 717 + 4n through 720 +
	/// 4n, and level k is 720 + k + 4m for m from 0 to 5. For example, 730 is pot 3 (729–732) at
	/// level 2 (722 + 8). The level checks read across pots, and IsCandyPotCube1–6 read within one
	/// pot.
	/// </summary>
	public bool IsCandyPotCubeLevel1()
	{
		if (this._type ==721||this._type ==725||this._type ==729||this._type ==733||this._type ==737||this._type ==741) {
			return true;
		}
		return false;
	}

	
	public bool IsCandyPotCubeLevel2()
	{
		if (this._type ==722||this._type ==726||this._type ==730||this._type ==734||this._type ==738||this._type ==742) {
			return true;
		}
		return false;
	}

	public bool IsCandyPotCubeLevel3()
	{
		if (this._type ==723||this._type ==727||this._type ==731||this._type ==735||this._type ==739||this._type ==743) {
			return true;
		}
		return false;
	}

	public bool IsCandyPotCubeLevel4()
	{
		if (this._type ==724||this._type ==728||this._type ==732||this._type ==736||this._type ==740||this._type ==744) {
			return true;
		}
		return false;
	}
    
	/// <summary>
	/// Pot 1 is its four levels 721–724; each following pot method shifts the range up by four.
	/// </summary>
	public bool IsCandyPotCube1()
	{
		if (this._type ==721 || this._type ==722 || this._type == 723||this._type ==724) {
			return true;
		}
		return false;
	}
	
	public bool IsCandyPotCube2()
	{
		if (this._type ==725 || this._type ==726 || this._type == 727||this._type ==728) {
			return true;
		}
		return false;
	}
	
	public bool IsCandyPotCube3()
	{
		if (this._type ==729 || this._type ==730 || this._type == 731||this._type ==732) {
			return true;
		}
		return false;
	}

	public bool IsCandyPotCube4()
	{
		if (this._type ==733 || this._type ==734 || this._type == 735||this._type ==736) {
			return true;
		}
		return false;
	}

	public bool IsCandyPotCube5()
	{
		if (this._type ==737 || this._type ==738 || this._type == 739||this._type ==740) {
			return true;
		}
		return false;
	}

	public bool IsCandyPotCube6()
	{
		if (this._type ==741 || this._type ==742 || this._type == 743||this._type ==744) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of all 24 codes 721–744. It is true exactly when one of IsCandyPotCube1–6 or one of
	/// the level checks is true. The codes are listed one by one rather than range-tested, so a new
	/// code must be added here as well.
	/// </summary>
	public bool IsCandyPotCube()
	{
		if (this._type ==721 || this._type ==722 || this._type == 723||this._type ==724 ||this._type ==725 
		    ||this._type ==726 || this._type == 727||this._type ==728||this._type ==729||this._type ==730
		    ||this._type ==731 || this._type ==732 || this._type == 733||this._type ==734 ||this._type ==735 
		    ||this._type ==736 || this._type == 737||this._type ==738||this._type ==739||this._type ==740
		    ||this._type ==741 || this._type ==742 || this._type == 743||this._type ==744) {
			return true;
		}
		return false;
	}

	public bool IsDriftingBottleCube()
	{
		if (this._type ==960) {
			return true;
		}
		return false;
	}

	public bool IsEggCube()
	{
		if (this._type ==32||this._type==33||this._type == 34||this._type == 35) {
			return true;
		}
		return false;
	}

	public bool IsBallCube()
	{
		if (this._type == 745) {
			return true;
		}
		return false;
	}

	public bool IsSailBoatCube()
	{
		if (this._type == 949) {
			return true;
		}
		return false;
	}

	public bool IsDartsCube()
	{
		if (this._type == 950) {
			return true;
		}
		return false;
	}

	public bool IsCrossBowCube()
	{
		if (this._type == 951||this._type==952) {
			return true;
		}
		return false;
	}

	public bool IsAXCube()
	{
		if (this._type == 959) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Union of 956–958, matching IsIceHeartCube1–3.
	/// </summary>
	public bool IsIceHeartCube()
	{
		if (this._type == 956||this._type==957||this._type==958) {
			return true;
		}
		return false;
	}

	public bool IsIceHeartCube1()
	{
		if (this._type == 956) {
			return true;
		}
		return false;
	}

	public bool IsIceHeartCube2()
	{
		if (this._type == 957) {
			return true;
		}
		return false;
	}

	public bool IsIceHeartCube3()
	{
		if (this._type == 958) {
			return true;
		}
		return false;
	}
    
	public bool IsCarriageCube()
	{
		if (this._type == 953) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// Union of 963–965, matching IsSnowMonsterCube1–3.
	/// </summary>
	public bool IsSnowMonsterCube()
	{
		if (this._type == 963||this._type==964||this._type==965) {
			return true;
		}
		return false;
	}

	public bool IsSnowMonsterCube1()
	{
		if (this._type == 963) {
			return true;
		}
		return false;
	}

	public bool IsSnowMonsterCube2()
	{
		if (this._type == 964) {
			return true;
		}
		return false;
	}
	
	public bool IsSnowMonsterCube3()
	{
		if (this._type == 965) {
			return true;
		}
		return false;
	}

	public bool IsSpreadIceSourceCube()
	{
		if (this._type == 954) {
			return true;
		}
		return false;
	}

	public bool IsBallSpotCube()
	{
		if (this._type == 746) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts two non-adjacent codes, 759 and 790, so a range test would not fit here.
	/// </summary>
	public bool IsWindmillCube()
	{
		if (this._type ==759||this._type==790) {
			return true;
		}
		return false;
	}

	public bool IsEnemyCube()
	{
		if (this._type ==24||this._type==25||this._type == 26) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of 747–749; the single checks IsPiggyCube1–3 appear further down.
	/// </summary>
	public bool IsPiggyCube()
	{
		if (this._type ==747||this._type==748||this._type==749) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of 750 and 751, matching IsUFOCube1 and IsUFOCube2.
	/// </summary>
	public bool IsUFOCube()
	{
		if (this._type ==750||this._type == 751) {
			return true;
		}
		return false;
	}

	public bool IsUFOCube1()
	{
		if (this._type ==750) {
			return true;
		}
		return false;
	}

	public bool IsUFOCube2()
	{
		if (this._type == 751) {
			return true;
		}
		return false;
	}

	public bool IsEggyPotCube()
	{
		if (this._type == 764) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Union of 760–762, matching IsEggyCube1–3; the eggy pot code 764 is not part of it.
	/// </summary>
	public bool IsEggyCube()
	{
		if (this._type ==760||this._type==761||this._type==762) {
			return true;
		}
		return false;
	}

	public bool IsEggyCube1()
	{
		if (this._type ==760) {
			return true;
		}
		return false;
	}
	
	public bool IsEggyCube2()
	{
		if (this._type ==761) {
			return true;
		}
		return false;
	}
	
	public bool IsEggyCube3()
	{
		if (this._type ==762) {
			return true;
		}
		return false;
	}


	public bool IsPiggyCube1()
	{
		if (this._type ==747) {
			return true;
		}
		return false;
	}
	
	public bool IsPiggyCube2()
	{
		if (this._type ==748) {
			return true;
		}
		return false;
	}
	
	public bool IsPiggyCube3()
	{
		if (this._type ==749) {
			return true;
		}
		return false;
	}

 
	
	/// <summary>
	/// Builds one line from four power flags, for example
	/// "ColumPower:True,RowPower:False,BombPower:False,TypePower:False", since bool concatenation
	/// prints True or False. The cross and bomb5 flags are not included.
	/// </summary>
	public string GetPowerDebugMessage()
	{
		return "ColumPower:"+this._powerDestroyColum+",RowPower:"+this._powerDestroyRow+",BombPower:"+this._powerBomb+",TypePower:"+_powerDestroyThisType;
	}
	
	/// <summary>
	/// True when any of the six power flags is set.
	/// </summary>
	public bool IsPowerCube()
	{
		return (this._powerDestroyColum || this._powerDestroyCross || this._powerDestroyRow || this._powerBomb||this._powerBomb5 || this._powerDestroyThisType);
	}

	/// <summary>
	/// Maps flags to a power code by priority: bomb5, then bomb, then column, then row, then
	/// this-type. A cube with both _powerBomb5 and _powerBomb returns 6, and one with both column
	/// and row returns 3. If none of these five flags is set, the result is -1.
	/// </summary>
	public int GetPowerType()
	{
		if (this._powerBomb5) {
			return 6;
		}
		if (this._powerBomb) {
			return 1;
		}
		if (this._powerDestroyColum) {
			return 3;
		}
		if (this._powerDestroyRow) {
			return 2;
		}
		if (this._powerDestroyThisType) {
			return 5;
		}
		return -1;
	}

	public int GetPowerDirect()
	{
		return this._cubePowerDirection;
	}
	
	public int TargetTrappedCredit
	{
	    get { return this._targetTrappedCredit; }
	    set { this._targetTrappedCredit = value; }
	}

	/// <summary>
	/// Read-only to callers. In this file it is set by EnableBlackHole and EnableHole_1..6 and
	/// decremented by BlackHoleJewelsMoveComplete.
	/// </summary>
	public int BlackHoleSize {
	    get { return this._blackHoleSize; }
	}
	
	/// <summary>
	/// _holeType is -1 for the plain black hole and 1–6 for EnableHole_1..6.
	/// BlackHoleJewelsMoveComplete uses it to pick the emptied type.
	/// </summary>
	public int GetHoleType() {
	    return this._holeType;
	}
	
	/// <summary>
	/// Switches to type 931 and attaches the mine particle only once, so repeated calls do not
	/// stack particles. The particle is parented to this cube at the local origin with unit scale,
	/// so it moves with the cube.
	/// </summary>
	public void EnableWhiteMine1()
	{
		SetCubeType (931, false);
		if (this._mineParticle == null) {
				
			_mineParticle = Instantiate (mineParticlePrefab);
			_mineParticle.transform.parent = this.transform;
			_mineParticle.transform.localScale = new Vector3(1f,1f,1f);
			_mineParticle.transform.localPosition = new Vector3(0f,0f,0f);
		}  
	}

	/// <summary>
	/// Only changes the type to 932; a particle created by EnableWhiteMine1 stays attached.
	/// </summary>
	public void EnableWhiteMine2()
	{
		SetCubeType (932, false);
	}

	/// <summary>
	/// Only changes the type to 933; the particle and other state are left as they were.
	/// </summary>
	public void EnableWhiteMine3 ()
	{
		SetCubeType (933, false);
	}

	/// <summary>
	/// Starts a plain black hole. sSize is the number of jewels it must take in, and _holeType -1
	/// later selects type 869 when it empties.
	/// </summary>
	public void EnableBlackHole (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = -1;
		SetCubeType (868, false);
			// The label is created once and shared with EnableHole_1..6, so changing hole kind on
			// the same cube reuses it. It sits at local z -1 with scale 25 and depth 72.
			if (_blackHoleNumLabel == null) {
				GameObject tempobj = Instantiate (blackHoleNumPrefab);
				tempobj.transform.parent = this.transform;
				tempobj.transform.localPosition = new Vector3(0,0,-1f);
				_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
				_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
				_blackHoleNumLabel.depth = 72;
			}  
			// Set outside the null check, so every enable call refreshes the count; for example,
			// sSize 3 shows "3".
			_blackHoleNumLabel.text = BlackHoleSize.ToString ();  

	}


	/// <summary>
	/// Numbered holes repeat EnableBlackHole's steps with their own type. Each open type is one
	/// below the emptied type chosen in BlackHoleJewelsMoveComplete: 800/801, 811/812, 822/823,
	/// 833/834, 844/845 and 855/856.
	/// </summary>
	public void EnableHole_1 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 1;

		SetCubeType (800, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  

	}


	public void EnableHole_2 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 2;
		SetCubeType (811, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  
		
	}

	public void EnableHole_3 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 3;
		SetCubeType (822, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  
		
	}

	public void EnableHole_4 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 4;
		SetCubeType (833, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  
		
	}

	public void EnableHole_5 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 5;
		SetCubeType (844, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  
		
	}

	public void EnableHole_6 (int sSize)
	{
		_blackHole = true;
		_blackHoleSize = sSize;
		_holeType = 6;
		SetCubeType (855, false);
		if (_blackHoleNumLabel == null) {
			GameObject tempobj = Instantiate (blackHoleNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,0,-1f);
			_blackHoleNumLabel = tempobj.GetComponent (typeof(UILabel)) as UILabel;
			_blackHoleNumLabel.transform.localScale = new Vector3(25f,25f,10f);
			_blackHoleNumLabel.depth = 72;
		}  
		_blackHoleNumLabel.text = BlackHoleSize.ToString ();  
		
	}


	/// <summary>
	/// Flies one jewel into the hole. The sprite starts at (xD, yD) relative to this cube, is
	/// scaled to one tile and moves linearly to the centre in 0.3 s. The onComplete string must
	/// match BlackHoleJewelsMoveComplete exactly, because iTween calls it by name on this
	/// GameObject. _caseBulletSprite holds this flight until that callback clears it, and the lock
	/// and case flights use the same field.
	/// </summary>
	public void BlackHoleJewelMoveInStart(float xD,float yD,int bulletType)
	{				
		
		GameObject tempobj = Instantiate (caseNumPrefab);
		tempobj.transform.parent = this.transform;
		tempobj.transform.localPosition = new Vector3(xD,yD,0);
		this._caseBulletSprite = tempobj.GetComponent (typeof(UISprite)) as UISprite;
		this._caseBulletSprite.MakePixelPerfect();
		_caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance ().tileWidth, GameEngine.GetInstance ().tileHeight, 1);
		this._caseBulletSprite.depth = 72;

		// Codes 32 and 33 have dedicated egg sprites. Any other code builds a name from its
		// number, so bulletType 5 gives "Cube5Gather".
		if (bulletType == 32) {
			this._caseBulletSprite.spriteName = "cubeEgg1";
		
		} else if (bulletType == 33) {
			this._caseBulletSprite.spriteName = "cubeEgg2";
		
		} else {
			this._caseBulletSprite.spriteName = "Cube" + bulletType + "Gather";
		}

		iTween.MoveTo (this._caseBulletSprite.gameObject, iTween.Hash(
			"position", new Vector3(0,0,0), "time", 0.3f, "easetype", iTween.EaseType.linear ,"islocal",true,
			"onComplete","BlackHoleJewelsMoveComplete","onCompleteTarget",this.gameObject));
		
		MusicManager.GetInstance().PlaySE(39,100,3);
	}

	/// <summary>
	/// Runs once per arriving jewel: it removes the flying sprite, counts one jewel in and
	/// refreshes the label. For example, after EnableHole_2(2) the first arrival shows 1, and the
	/// second shows 0, hides the label and sets type 812.
	/// </summary>
	void BlackHoleJewelsMoveComplete()
	{
		Destroy (this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;

		// On stage 101 each arrival also advances the training sequence.
		if (UserManager.GetInstance().Stage == 101) {
			Debug.Log("BlackHoleJewelsMoveComplete   CheckNextTrainingStep");
			MessageWindow.GetInstance().CheckNextTrainingStep();
		}

		this._blackHoleSize--;
		this._blackHoleNumLabel.text = BlackHoleSize.ToString ();

		// The test is <= 0 rather than == 0, so an arrival after the hole has emptied applies the
		// emptied type and banner update again instead of skipping them.
		if (this.BlackHoleSize <= 0) {


			// The label is hidden through alpha, not destroyed, so its object stays attached to
			// the cube.
			this._blackHoleNumLabel.alpha = 0f;
			switch (this._holeType)
			{
				case 1:
					SetCubeType (801, false);
					break;
				case 2:
					SetCubeType (812, false);
					break;
				case 3:
					SetCubeType (823, false);
					break;
				case 4:
					SetCubeType (834, false);
					break;
				case 5:
					SetCubeType (845, false);
					break;
				case 6:
					SetCubeType (856, false);
					break;
				// The default covers the _holeType -1 set by EnableBlackHole, as well as any value
				// outside 1–6.
				default:
					SetCubeType(869,false);
					break;
			}


			// The target banner refreshes only when the hole empties, not on every jewel.
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	/// <summary>
	/// Turns this cube into a case of type caseType that needs cTarget jewels of cubeType; the
	/// credit restarts at 0 on every call. The number sprite is created once, 20 units below the
	/// centre, and its sprite name is "+" followed by the jewels still needed, so cTarget 5 gives
	/// "+5".
	/// </summary>
	public void EnableCase (int caseType,int cTarget,int cubeType)
	{
		this._case = true;
		this._caseCubeType = cubeType;
		this._caseCredit = 0;
		this._caseTargetCredit = cTarget;
		SetCubeType(caseType,false);
		
		
		if (this._caseNumSprite == null) {
			GameObject tempobj = Instantiate (caseNumPrefab);
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = new Vector3(0,-20,0);
			this._caseNumSprite = tempobj.GetComponent (typeof(UISprite)) as UISprite;
			this._caseNumSprite.MakePixelPerfect();
			this._caseNumSprite.depth = 72;
		}   
		
		this._caseNumSprite.spriteName = "+"+(this._caseTargetCredit-this._caseCredit).ToString();
		
	}

	
	
	/// <summary>
	/// Flies a "ChainKey" sprite from (xD, yD) to the cube centre over 0.3 s, then iTween calls
	/// LockKeyMoveComplete by name on this GameObject.
	/// </summary>
	public void LockKeyMoveInStart(float xD,float yD)
	{				
		
		GameObject tempobj = Instantiate (caseNumPrefab);
		tempobj.transform.parent = this.transform;
		tempobj.transform.localPosition = new Vector3(xD,yD,0);
		this._caseBulletSprite = tempobj.GetComponent (typeof(UISprite)) as UISprite;
		this._caseBulletSprite.MakePixelPerfect();
		_caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance ().tileWidth, GameEngine.GetInstance ().tileHeight, 1);
		this._caseBulletSprite.depth = 72;
		
		this._caseBulletSprite.spriteName = "ChainKey";
		
		iTween.MoveTo (this._caseBulletSprite.gameObject, iTween.Hash(
			"position", new Vector3(0,0,0), "time", 0.3f, "easetype", iTween.EaseType.linear ,"islocal",true,
			"onComplete","LockKeyMoveComplete","onCompleteTarget",this.gameObject));


		// On stage 91 the training banner and hint are dismissed as soon as the key starts moving,
		// not when it lands.
		if (UserManager.GetInstance().Stage == 91) {
			MessageWindow.GetInstance().CloseTrainingBanner();

			GameHint.GetInstance().Hide();
		}
			
		MusicManager.GetInstance().PlaySE(39,100,3);
	}

	/// <summary>
	/// Finishes unlocking. It drops the key sprite, plays the rock effect, clears the chain, blanks
	/// the board background at this cell and clears selection. GameEngine is notified last, so it
	/// sees this cube already unchained and deselected.
	/// </summary>
	private void LockKeyMoveComplete()
	{
		Destroy (this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;

		// The effect is parented to this cube at local z -100 with unit scale, so it follows the
		// cube.
		GameObject tempobj = Instantiate (DestroyRockEffectPrefab);
		tempobj.transform.parent = this.transform;
		tempobj.transform.localPosition = new Vector3(0,0,-100);
		tempobj.transform.localScale = new Vector3(1, 1, 1);

		this.DisableChain();
		StageManager.GetInstance().SetBackgroundBlank(this._xCo,this._yCo);
		this.SetSelectedType (0);
		this.Selected = false;
		
		
		GameEngine.GetInstance().NotifyCubeNChained(this._xCo,this._yCo,this._type,this.gameObject);
		
		// Stage 61 advances its training step here, after the unlock has been reported to the
		// engine.
		if (UserManager.GetInstance().Stage == 61) {
			Debug.Log("CaseJewelsMoveComplete   CheckNextTrainingStep");
			MessageWindow.GetInstance().CheckNextTrainingStep();	
		}
	}

	
	/// <summary>
	/// Works like LockKeyMoveInStart, but the sprite is picked from this cube's own cake _type. If
	/// _type is none of the five listed cake types, the sprite keeps the name the prefab gave it.
	/// Completion goes to CaseJewelsMoveComplete by name, and on stage 61 the training banner and
	/// hint close when the flight starts.
	/// </summary>
	public void CaseJewelMoveInStart(float xD,float yD)
	{				
		
		GameObject tempobj = Instantiate (caseNumPrefab);
		tempobj.transform.parent = this.transform;
		tempobj.transform.localPosition = new Vector3(xD,yD,0);
		this._caseBulletSprite = tempobj.GetComponent (typeof(UISprite)) as UISprite;
		this._caseBulletSprite.MakePixelPerfect();
		_caseBulletSprite.transform.localScale = new Vector3(GameEngine.GetInstance ().tileWidth, GameEngine.GetInstance ().tileHeight, 1);
		this._caseBulletSprite.depth = 72;
		
		// Each check compares this cube's own _type, not the incoming jewel's, so the flying
		// sprite always matches the cake type of this cube.
		if(this._type==(int)GameEngine.CubeType.blue_cake_1){
			this._caseBulletSprite.spriteName = "Cube1Gather";	
		}
		if(this._type==(int)GameEngine.CubeType.green_cake_2){
			this._caseBulletSprite.spriteName = "Cube2Gather";	
		}
		
		if(this._type==(int)GameEngine.CubeType.yellow_cake_4){
			this._caseBulletSprite.spriteName = "Cube4Gather";	
		}
		
		if(this._type==(int)GameEngine.CubeType.pink_cake_5){
			this._caseBulletSprite.spriteName = "Cube5Gather";	
		}
		
		if(this._type==(int)GameEngine.CubeType.purple_cake_6){
			this._caseBulletSprite.spriteName = "Cube6Gather";	
		}
		
		
		iTween.MoveTo (this._caseBulletSprite.gameObject, iTween.Hash(
			"position", new Vector3(0,0,0), "time", 0.3f, "easetype", iTween.EaseType.linear ,"islocal",true,
			"onComplete","CaseJewelsMoveComplete","onCompleteTarget",this.gameObject));
		
		if (UserManager.GetInstance().Stage == 61) {
			MessageWindow.GetInstance().CloseTrainingBanner();			

			GameHint.GetInstance().Hide();
		}
		
		MusicManager.GetInstance().PlaySE(39,100,3);
	}
	
	/// <summary>
	/// Removes the flying sprite and clears the shared field before CaseAddJewel does the counting,
	/// leaving _caseBulletSprite free for the next flight.
	/// </summary>
	private void CaseJewelsMoveComplete()
	{
		Destroy (this._caseBulletSprite.gameObject);
		this._caseBulletSprite = null;
		
		CaseAddJewel();
	}
}
