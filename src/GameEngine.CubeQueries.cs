/*
 * Handles in-app purchase results and answers board queries for the GameEngine. PurchaseCorns maps
 * a result string to a reward: corns, boosters or an unlock flag. It then clears IAPConnection's
 * Purchasing flag and, for paid products, reports the sale to GA and DataServerManager. A counter
 * tracks how many elivators are flying, and ChuiMode, ChuiX and ChuiY hold a mode flag with a cell
 * that is reset when the mode ends. The many Is… queries bounds-check a board cell and ask its
 * GameCube about one trait. The Cube…Num methods count traits over allCubes.
 */
using System;
using UnityEngine;
using Umeng;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Adds dollarsAmt to a running total and bumps a purchase count, writes both to PlayerPrefs,
	/// then reports the single amount. Example: with a stored total of 10 and 3 purchases, a call
	/// with 5 leaves 15 and 4.
	/// </summary>
	private void PurchaseComplete(int dollarsAmt) {
		_purchaseTotalAmount += dollarsAmt;
		
		_purchaseTotalTimes ++;

		PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD, _purchaseTotalAmount);

		PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD, _purchaseTotalTimes);
		
		// PlayerPrefs.Save writes the prefs to disk right away rather than waiting for the
		// application to quit, so the new totals survive a crash.
		PlayerPrefs.Save();
		
		// Only this purchase's amount is sent, not the running total held in _purchaseTotalAmount.
		DataServerManager.GetInstance().UploadPaymentData(dollarsAmt);
		FireBaseManager.GetInstance ().AnalyticsPurchaseFinish(dollarsAmt);
	}

	/// <summary>
	/// Compares result against fixed, case-sensitive strings in order, and only the first match
	/// runs. A string that matches no branch does nothing, so Purchasing stays set. A null result
	/// throws at result.Equals. showPops false hides only the popups; rewards, flags and reports
	/// still happen.
	/// </summary>
	public void PurchaseCorns(string result, bool showPops = true){
		Debug.Log ("PurchaseCorns   callback result="+result);
		// Example: "2000C" adds 2000 corns, clears Purchasing, and calls GA.Pay(1, AppStore,
		// 2000f) and UploadPaymentData(1). Every branch that calls GA.Pay passes the same first
		// number to UploadPaymentData.
		if (result.Equals ("2000C")) {
			UserManager.GetInstance().AddCorns(2000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			// Clearing Purchasing comes after the corns are granted in this branch; every branch
			// except the unmatched case clears it.
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(1, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(1);
		}else if(result.Equals("5000C")){
			UserManager.GetInstance().AddCorns(5000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(2, GA.PaySource.AppStore, 5000f);
			DataServerManager.GetInstance().UploadPaymentData(2);
		}else if(result.Equals("12000C")){
			UserManager.GetInstance().AddCorns(12000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(4, GA.PaySource.AppStore, 12000f);
			DataServerManager.GetInstance().UploadPaymentData(4);
		}else if(result.Equals("21000C")){
			UserManager.GetInstance().AddCorns(21000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(6, GA.PaySource.AppStore, 21000f);
			DataServerManager.GetInstance().UploadPaymentData(6);
		}else if(result.Equals("32000C")){
			UserManager.GetInstance().AddCorns(32000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(8, GA.PaySource.AppStore, 32000f);
			DataServerManager.GetInstance().UploadPaymentData(8);
		}else if(result.Equals("45000C")){
			UserManager.GetInstance().AddCorns(45000);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(10, GA.PaySource.AppStore, 45000f);
			DataServerManager.GetInstance().UploadPaymentData(10);
		}else if(result.Equals("99999C")){
			UserManager.GetInstance().AddCorns(99999);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(18, GA.PaySource.AppStore, 99999f);
			DataServerManager.GetInstance().UploadPaymentData(18);
		}else if(result.Equals("199999C")){
			UserManager.GetInstance().AddCorns(199999);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(34, GA.PaySource.AppStore, 199999f);
			DataServerManager.GetInstance().UploadPaymentData(34);
		}else if(result.Equals("399999C")){
			UserManager.GetInstance().AddCorns(399999);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(60, GA.PaySource.AppStore, 399999f);
			DataServerManager.GetInstance().UploadPaymentData(60);
		}else if(result.Equals("599999C")){
			UserManager.GetInstance().AddCorns(599999);
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			GA.Pay(80, GA.PaySource.AppStore, 599999f);
			DataServerManager.GetInstance().UploadPaymentData(80);
		}else if(result.Equals("2MIN")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus2Min = true;
			GA.Pay(3, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(3);
		}else if(result.Equals("5MIN")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
			GA.Pay(6, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(6);
		}else if(result.Equals("REMOVEAD")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			GA.Pay(2, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(2);
		}else if(result.Equals("Pack1")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AddCorns(50000);
			PackageManager.GetInstance().AddBooster(1, 5);
			PackageManager.GetInstance().AddBooster(2, 5);
			PackageManager.GetInstance().AddBooster(3, 5);
			GA.Pay(10, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(10);
		}else if(result.Equals("Pack2")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AddCorns(118000);
			PackageManager.GetInstance().AddBooster(3, 10);
			PackageManager.GetInstance().AddBooster(4, 10);
			PackageManager.GetInstance().AddBooster(2, 10);
			GA.Pay(20, GA.PaySource.AppStore, 2000f);
			DataServerManager.GetInstance().UploadPaymentData(20);
		}else if(result.Equals("VIP")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			MessageWindow.GetInstance().CloseVIPWindow();
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
		}
		
		
		else if(result.Equals("FAIL")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Purchase failed! Try it later!");
			}
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-F")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Restore failed! Try it later!");
			}
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-2MIN")){
			UserManager.GetInstance().Plus2Min = true;
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			}
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-5MIN")){
			UserManager.GetInstance().Plus5Min = true;
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			}
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-FULL")){
			UserManager.GetInstance().Plus5Min = true;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			}
			IAPConnection.GetInstance().Purchasing = false;
		}else if(result.Equals("RESTORE-AD")){
			if(showPops){
				MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
			}
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
		}
	}
	
	/// <summary>
	/// _elivatorNum counts elivators that have started and not yet ended, so each birth call must
	/// be paired with one end call.
	/// </summary>
	public void NotifyElivatorBirth(){
		_elivatorNum ++;
	}
	
	public void NotifyElivatorEnd(){
		_elivatorNum --;
	}
	
	/// <summary>
	/// True while at least one elivator is outstanding. If NotifyElivatorEnd is called more often
	/// than NotifyElivatorBirth, the counter goes negative and this stays false until later births
	/// bring it back above zero.
	/// </summary>
	public bool IsElivatorFlying(){
		return _elivatorNum > 0 ? true : false;
	}
	
	/// <summary>
	/// Setting the mode to true only stores the flag. Setting it to false also moves ChuiScript's
	/// object far off the board and clears the stored cell.
	/// </summary>
	public bool ChuiMode {
	    get { return chuiMode; }
	    set {
	    	chuiMode = value;
	    	if(!chuiMode){
	    		
	    		ChuiScript.GetInstance().transform.localPosition = new Vector3(0f, 2000f, -2f);
	    		// -1 lies outside the 0-based cell range that the query methods accept, so it
	    		// marks no cell as chosen.
	    		chuiX = chuiY = -1;
	    	}
	    }
	}
	
	// 当前窗口的起始行数
	public int CurrentWindowStartRow{
		get { return _currentWindowStartRow; }
	}

	// 取出当前窗口的顶部行数
	public int CurrentTopRow{
		// With more than 10 stage rows the top is a fixed 10 rows above the window start, for
		// example a start of 25 gives 35. Smaller stages use the row just above StageManager's
		// toppest row instead.
		get {
				
				if(StageData.GetInstance().GetStageRow() > 10){
					return _currentWindowStartRow + 10;
				}else{
					return StageManager.GetInstance().GetToppestRow() + 1;
				}
			}
	}
	

    /// <summary>
    /// These setters store any int without a bounds check; -1 is the value ChuiMode writes when it
    /// turns off.
    /// </summary>
    public int ChuiX
    {
        get { return chuiX; }
        set { chuiX = value; }
    }

    public int ChuiY {
        get { return chuiY; }
        set { chuiY = value; }
    }
    
    /// <summary>
    /// Read-only here; scoreFactorMagic is not assigned anywhere in this code.
    /// </summary>
    public int ScoreFactorMagic{
    	get { return scoreFactorMagic; } 
    }
    
	/// <summary>
	/// x is checked against row and y against colum. A type value above 0 marks an occupied cell,
	/// and only then is the script array read. The result is true only for a trapped cube whose
	/// TrappedType is 2.
	/// </summary>
	public bool IsFixedTrappedFruit(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0){
			if(cubesScriptReflection[xCo,yCo].Trapped && cubesScriptReflection[xCo,yCo].TrappedType == 2 )
				return true;
			else
				return false;
		}
		else 
			return false;
	}
	
	/// <summary>
	/// This query and the ones down to IsCubeCloudWall share one pattern. An out-of-range
	/// coordinate or a cell whose type is 0 or below returns false without touching
	/// cubesScriptReflection. An empty cell is therefore never dereferenced, but an occupied one
	/// needs a script entry.
	/// </summary>
	public bool IsCubeKey(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsKeyCube();
		else 
			return false;
	}
	
	public bool IsCubeChained(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsChained();
		else 
			return false;
	}
	
	public bool IsCubeLockChained(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsChainLock();
		else 
			return false;
	}
	
	public bool IsCubeChainedSingle(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsChainedSingle();
		else 
			return false;
	}
	
	/// <summary>
	/// Asks the GameCube's IsMusked for the cell; the bounds and occupancy rules match IsCubeKey.
	/// </summary>
	public bool IsCubeMusked(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsMusked();
		else 
			return false;
	}
	
	/// <summary>
	/// Reports IsMuskSpreadIce for one cell; CubeSpreadIceNum counts the same trait over all cubes.
	/// </summary>
	public bool IsCubeSpreadIce(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsMuskSpreadIce();
		else 
			return false;
	}
	
	/// <summary>
	/// Occupied-cell check, then IsFixedCube on the cached script; this is separate from
	/// IsFixedTrappedFruit, which checks trap state instead.
	/// </summary>
	public bool IsCubeFixed(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsFixedCube();
		else 
			return false;
	}

	/// <summary>
	/// Single-cell form of the trait that CubeEnemyNum counts board-wide.
	/// </summary>
	public bool IsCubeEnemy(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsEnemyCube();
		else 
			return false;
	}
	
	/// <summary>
	/// Single-cell form of the trait that CubePiggyNum counts board-wide.
	/// </summary>
	public bool IsCubePiggy(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if( cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsPiggyCube();
		else 
			return false;
	}
	
	public bool IsCubeBall(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsBallCube();
		else 
			return false;
	}
	
	public bool IsCubeEggy(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsEggyCube();
		else 
			return false;
	}
	
	public bool IsCubeUFO(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsUFOCube();
		else 
			return false;
	}
	
	public bool IsCubeHat(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsHatCube();
		else 
			return false;
	}
	
	public bool IsCubeFoam(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsFoamCube();
		else 
			return false;
	}
	
	public bool IsCubeFoamFix(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsFoamCubeFix();
		else 
			return false;
	}
	
	public bool IsCubeMushroom(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsMushroomCube();
		else 
			return false;
	}
	
	public bool IsCubeCloudWall(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(cubesTypeReflection[xCo,yCo] > 0)
			return cubesScriptReflection[xCo,yCo].IsCloudWallCube();
		else 
			return false;
	}
	
	/// <summary>
	/// This query and the ones after it read the _cubeData GameObject grid instead. A null entry
	/// returns false, and otherwise GameCube is fetched with GetComponent on every call. An object
	/// without a GameCube gives null from the as-cast, and the next call would then throw.
	/// </summary>
	public bool IsCubeFlower(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsFlowerCube();
	}
	
	public bool IsCubeIceHeart(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsIceHeartCube();
	}
	
	public bool IsCubeCase(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsCaseCube();
	}
	
	public bool IsCubeWhiteMine(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsWhiteMineCube();
	}
	
	public bool IsCubeCandyPot(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsCandyPotCube();
	}
	
	public bool IsCubeDriftingBottle(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsDriftingBottleCube();
	}
	
	public bool IsCubeTwoLight(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsTwoLightCube();
	}
	
	public bool IsCubeWasher(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsWasherCube();
	}
	
	public bool IsCubeFire(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsFireCube();
	}
	
	public bool IsCubeSoap(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsSoapCube();
	}
	
	/// <summary>
	/// Returns the Trapped flag for any trap type, unlike IsFixedTrappedFruit, which needs
	/// TrappedType 2 and uses the reflection arrays.
	/// </summary>
	public bool IsCubeTrapped(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.Trapped;
	}
	
	/// <summary>
	/// Compares the raw type number from GetCubeType with 6 rather than calling a named trait
	/// method.
	/// </summary>
	public bool IsCube6(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.GetCubeType() == 6;
	}

	/// <summary>
	/// The bounds and null rules match IsCubeFlower; it is true only when IsPumpkinCube holds for
	/// the cell's GameCube.
	/// </summary>
	public bool IsCubePumpkin(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsPumpkinCube();
	}

	/// <summary>
	/// The bounds and null rules match IsCubeFlower; it is true only when IsHoneyPotCube holds for
	/// the cell's GameCube.
	/// </summary>
	public bool IsCubeHoneyPot(int xCo, int yCo){
		if(xCo<0 || xCo>=row)
			return false;
		else if(yCo<0 || yCo>=colum)
			return false;
		else if(_cubeData[xCo,yCo] == null)
			return false;
		
		GameCube _cubeScript = (_cubeData[xCo,yCo].GetComponent(typeof(GameCube))) as GameCube;
		return _cubeScript.IsHoneyPotCube();
	}
	
	/// <summary>
	/// Scans every object in allCubes once and fetches GameCube from each. allCubes must be
	/// non-null here, because this method has no guard like the one in CubeSpreadIceNum.
	/// </summary>
	public int CubeEnemyNum(){
		GameCube _cubeScript;
		int _num=0;
		foreach(GameObject _cube in allCubes){
			_cubeScript = (_cube.GetComponent(typeof(GameCube))) as GameCube;
			if(_cubeScript.IsEnemyCube())
				_num++;
		}
		
		return _num;
	}
	
	public int CubeSpreadIceNum(){
		GameCube _cubeScript;
		int _num=0;

		// A null allCubes counts as no cubes and gives 0.
		if (allCubes == null) {
			return _num;
		}

		foreach(GameObject _cube in allCubes){
			_cubeScript = (_cube.GetComponent(typeof(GameCube))) as GameCube;
			if(_cubeScript.IsMuskSpreadIce())
				_num++;
		}
		
		return _num;
	}
	
	/// <summary>
	/// Counts the cubes in allCubes for which IsPiggyCube is true. As in CubeEnemyNum, allCubes
	/// must already be set and each entry must carry a GameCube.
	/// </summary>
	public int CubePiggyNum(){
		GameCube _cubeScript;
		int _num=0;
		foreach(GameObject _cube in allCubes){
			_cubeScript = (_cube.GetComponent(typeof(GameCube))) as GameCube;
			if(_cubeScript.IsPiggyCube())
				_num++;
		}
		
		return _num;
	}
}
