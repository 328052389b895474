/*
 * Holds one shared StageData object and picks which frame data sets that object uses for a given
 * stage number. GetInstance creates the object on first call and returns the same object
 * afterwards. GetStageFrameDataArray fills the instance's six _data fields with the stage-default
 * sets, then swaps in a per-stage set for the stage numbers it lists. Code that reads those _data
 * fields should call it for the current stage first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//스테이지 별로 생성할지 않할지 여부를 관리한다(일단은 테스트코드)
public partial class  StageData{

	//===================================================================================
	//얻어오기
	public static StageData GetInstance() 
	{
		// The object is created lazily, on the first request, so nothing is built until a caller
		// needs it.
		if (_instance == null)
		{
			_instance = new StageData ();
		}

		// Every call after the first returns the same object, so all callers share its _data
		// fields.
		return _instance;
	}

	/// <summary>
	/// Handles any stage number. For stage 1, or any number without a case, all six fields keep
	/// their default sets.
	/// </summary>
	private void GetStageFrameDataArray(int stage)
	{
		// All six fields are reset to the defaults before the switch. Without this, a per-stage
		// set chosen for an earlier stage would carry over to a later stage that has no case of
		// its own.
		_dataArrow = stageDefaultArrowData;
		_dataBorder = stageDefaultBorderData;
		_dataVolution = stageDefaultVolutionData;
		_dataColor = stageDefaultColorMuskData;
		_dataSand = stageDefaultSandData;

		_dataMud = stageDefaultMudData;
		// Each case replaces at most one field. Stage 121, for example, gets stage121VolutionData
		// while arrow, border, color, sand and mud keep their defaults.
		switch(stage)
		{
			case 121:
				_dataVolution = stage121VolutionData;
				break;
			case 125:
				_dataVolution = stage125VolutionData;
				break;
			case 225:
				_dataVolution = stage225VolutionData;
				break;
			case 232:
				_dataVolution = stage232VolutionData;
				break;
			case 245:
				_dataVolution = stage245VolutionData;
				break;
			case 246:
				_dataVolution = stage246VolutionData;
				break;
			case 247:
				_dataVolution = stage247VolutionData;
				break;
			case 252:
				_dataVolution = stage252VolutionData;
				break;
			case 270:
				_dataVolution = stage270VolutionData;
				break;
			case 271:
				_dataVolution = stage271VolutionData;
				break;
			case 272:
				// Stages 272 and 273 are the only cases that replace the mud set. Their volution
				// set stays at the default.
				_dataMud = stage272MudData;
				break;
			case 273:
				_dataMud = stage273MudData;
				break;
			case 274:
				_dataVolution = stage274VolutionData;
				break;
			case 293:
				_dataVolution = stage293VolutionData;
				break;
			case 312:
				_dataVolution = stage312VolutionData;
				break;
			case 345:
				_dataVolution = stage345VolutionData;
				break;
			case 346:
				_dataVolution = stage346VolutionData;
				break;
			case 347:
				_dataVolution = stage347VolutionData;
				break;
			case 348:
				_dataVolution = stage348VolutionData;
				break;
			case 350:
				_dataVolution = stage350VolutionData;
				break;
			case 351:
				_dataVolution = stage351VolutionData;
				break;
			case 352:
				_dataVolution = stage352VolutionData;
				break;
			case 353:
				_dataVolution = stage353VolutionData;
				break;
			case 354:
				_dataVolution = stage354VolutionData;
				break;
			case 544:
				_dataVolution = stage544VolutionData;
				break;
			case 545:
				_dataVolution = stage545VolutionData;
				break;
			case 546:
				_dataVolution = stage546VolutionData;
				break;
			case 550:
				_dataVolution = stage550VolutionData;
				break;
			case 601:
				_dataVolution = stage601VolutionData;
				break;
			case 602:
				_dataVolution = stage602VolutionData;
				break;
			case 603:
				_dataVolution = stage603VolutionData;
				break;
			case 604:
				_dataVolution = stage604VolutionData;
				break;
			case 605:
				_dataVolution = stage605VolutionData;
				break;
			case 606:
				_dataVolution = stage606VolutionData;
				break;
			case 607:
				_dataVolution = stage607VolutionData;
				break;
			case 608:
				_dataVolution = stage608VolutionData;
				break;
			case 609:
				_dataVolution = stage609VolutionData;
				break;
			case 610:
				_dataVolution = stage610VolutionData;
				break;
			case 621:
				_dataVolution = stage621VolutionData;
				break;
			case 622:
				_dataVolution = stage622VolutionData;
				break;
			case 623:
				_dataVolution = stage623VolutionData;
				break;
			case 624:
				_dataVolution = stage624VolutionData;
				break;
			case 625:
				_dataVolution = stage625VolutionData;
				break;
			case 626:
				_dataVolution = stage626VolutionData;
				break;
			case 627:
				_dataVolution = stage627VolutionData;
				break;
			case 628:
				_dataVolution = stage628VolutionData;
				break;
			case 629:
				_dataVolution = stage629VolutionData;
				break;
			case 630:
				_dataVolution = stage630VolutionData;
				break;
			case 704:
				_dataVolution = stage704VolutionData;
				break;
		}
	}
	
}
