public partial class StageData
{
	/// <summary>
	/// Picks a stage's grid with a plain switch over the constants 1 to 904, then calls
	/// GetStageFrameDataArray with the same number, then returns the grid. The result is whatever
	/// the matching stageNData member yields, passed back unchanged and not copied here. A caller
	/// that writes into the returned int[,] therefore writes into that same object. Nothing in this
	/// method checks the grid's size or contents; that depends on the stored data alone.
	/// </summary>
	private int[,] GetStageDataArray(int stage)
	{
		// Starting from null is what makes a miss visible. The switch has no default branch, so a
		// stage with no case label, such as 0, -3 or 905, leaves array untouched and the method
		// returns null. Callers must be ready for that.
		int[,] array = null;
		// The switch compares the value exactly against each label. There is no range check,
		// clamping or wraparound: 905 does not wrap back to 1, and -5 is not read as 5. Each call
		// runs exactly one case, or none.
		switch (stage)
		{
		// Stage 1 is the lowest mapped number, and stage 0 matches nothing and gets null, so the
		// numbering here starts at 1. A caller holding a zero-based index must add 1. For example,
		// index 0 becomes stage 1 and reads stage1Data.
		case 1:
			// This assignment only chooses which stored grid to hand back. No transformation, copy
			// or validation happens on the way out.
			array = stage1Data;
			// Every case ends in break because C# does not let control fall from one non-empty
			// case into the next. Removing a break is rejected at build time, so it cannot
			// silently return the following stage's grid.
			break;
		case 2:
			array = stage2Data;
			break;
		case 3:
			array = stage3Data;
			break;
		case 4:
			array = stage4Data;
			break;
		case 5:
			array = stage5Data;
			break;
		case 6:
			array = stage6Data;
			break;
		case 7:
			array = stage7Data;
			break;
		case 8:
			array = stage8Data;
			break;
		case 9:
			array = stage9Data;
			break;
		case 10:
			array = stage10Data;
			break;
		case 11:
			array = stage11Data;
			break;
		case 12:
			array = stage12Data;
			break;
		case 13:
			array = stage13Data;
			break;
		case 14:
			array = stage14Data;
			break;
		case 15:
			array = stage15Data;
			break;
		case 16:
			array = stage16Data;
			break;
		case 17:
			array = stage17Data;
			break;
		case 18:
			array = stage18Data;
			break;
		case 19:
			array = stage19Data;
			break;
		case 20:
			array = stage20Data;
			break;
		case 21:
			array = stage21Data;
			break;
		case 22:
			array = stage22Data;
			break;
		case 23:
			array = stage23Data;
			break;
		case 24:
			array = stage24Data;
			break;
		case 25:
			array = stage25Data;
			break;
		case 26:
			array = stage26Data;
			break;
		case 27:
			array = stage27Data;
			break;
		case 28:
			array = stage28Data;
			break;
		case 29:
			array = stage29Data;
			break;
		case 30:
			array = stage30Data;
			break;
		case 31:
			array = stage31Data;
			break;
		case 32:
			array = stage32Data;
			break;
		case 33:
			array = stage33Data;
			break;
		case 34:
			array = stage34Data;
			break;
		case 35:
			array = stage35Data;
			break;
		case 36:
			array = stage36Data;
			break;
		case 37:
			array = stage37Data;
			break;
		case 38:
			array = stage38Data;
			break;
		case 39:
			array = stage39Data;
			break;
		case 40:
			array = stage40Data;
			break;
		case 41:
			array = stage41Data;
			break;
		case 42:
			array = stage42Data;
			break;
		case 43:
			array = stage43Data;
			break;
		case 44:
			array = stage44Data;
			break;
		case 45:
			array = stage45Data;
			break;
		case 46:
			array = stage46Data;
			break;
		case 47:
			array = stage47Data;
			break;
		case 48:
			array = stage48Data;
			break;
		case 49:
			array = stage49Data;
			break;
		case 50:
			array = stage50Data;
			break;
		case 51:
			array = stage51Data;
			break;
		case 52:
			array = stage52Data;
			break;
		case 53:
			array = stage53Data;
			break;
		case 54:
			array = stage54Data;
			break;
		case 55:
			array = stage55Data;
			break;
		case 56:
			array = stage56Data;
			break;
		case 57:
			array = stage57Data;
			break;
		case 58:
			array = stage58Data;
			break;
		case 59:
			array = stage59Data;
			break;
		case 60:
			array = stage60Data;
			break;
		case 61:
			array = stage61Data;
			break;
		case 62:
			array = stage62Data;
			break;
		case 63:
			array = stage63Data;
			break;
		case 64:
			array = stage64Data;
			break;
		case 65:
			array = stage65Data;
			break;
		case 66:
			array = stage66Data;
			break;
		case 67:
			array = stage67Data;
			break;
		case 68:
			array = stage68Data;
			break;
		case 69:
			array = stage69Data;
			break;
		case 70:
			array = stage70Data;
			break;
		case 71:
			array = stage71Data;
			break;
		case 72:
			array = stage72Data;
			break;
		case 73:
			array = stage73Data;
			break;
		case 74:
			array = stage74Data;
			break;
		case 75:
			array = stage75Data;
			break;
		case 76:
			array = stage76Data;
			break;
		case 77:
			array = stage77Data;
			break;
		case 78:
			array = stage78Data;
			break;
		case 79:
			array = stage79Data;
			break;
		case 80:
			array = stage80Data;
			break;
		case 81:
			array = stage81Data;
			break;
		case 82:
			array = stage82Data;
			break;
		case 83:
			array = stage83Data;
			break;
		case 84:
			array = stage84Data;
			break;
		case 85:
			array = stage85Data;
			break;
		case 86:
			array = stage86Data;
			break;
		case 87:
			array = stage87Data;
			break;
		case 88:
			array = stage88Data;
			break;
		case 89:
			array = stage89Data;
			break;
		case 90:
			array = stage90Data;
			break;
		case 91:
			array = stage91Data;
			break;
		case 92:
			array = stage92Data;
			break;
		case 93:
			array = stage93Data;
			break;
		case 94:
			array = stage94Data;
			break;
		case 95:
			array = stage95Data;
			break;
		case 96:
			array = stage96Data;
			break;
		case 97:
			array = stage97Data;
			break;
		case 98:
			array = stage98Data;
			break;
		case 99:
			array = stage99Data;
			break;
		case 100:
			array = stage100Data;
			break;
		case 101:
			array = stage101Data;
			break;
		case 102:
			array = stage102Data;
			break;
		case 103:
			array = stage103Data;
			break;
		case 104:
			array = stage104Data;
			break;
		case 105:
			array = stage105Data;
			break;
		case 106:
			array = stage106Data;
			break;
		case 107:
			array = stage107Data;
			break;
		case 108:
			array = stage108Data;
			break;
		case 109:
			array = stage109Data;
			break;
		case 110:
			array = stage110Data;
			break;
		case 111:
			array = stage111Data;
			break;
		case 112:
			array = stage112Data;
			break;
		case 113:
			array = stage113Data;
			break;
		case 114:
			array = stage114Data;
			break;
		case 115:
			array = stage115Data;
			break;
		case 116:
			array = stage116Data;
			break;
		case 117:
			array = stage117Data;
			break;
		case 118:
			array = stage118Data;
			break;
		case 119:
			array = stage119Data;
			break;
		case 120:
			array = stage120Data;
			break;
		case 121:
			array = stage121Data;
			break;
		case 122:
			array = stage122Data;
			break;
		case 123:
			array = stage123Data;
			break;
		case 124:
			array = stage124Data;
			break;
		case 125:
			array = stage125Data;
			break;
		case 126:
			array = stage126Data;
			break;
		case 127:
			array = stage127Data;
			break;
		case 128:
			array = stage128Data;
			break;
		case 129:
			array = stage129Data;
			break;
		case 130:
			array = stage130Data;
			break;
		case 131:
			array = stage131Data;
			break;
		case 132:
			array = stage132Data;
			break;
		case 133:
			array = stage133Data;
			break;
		case 134:
			array = stage134Data;
			break;
		case 135:
			array = stage135Data;
			break;
		case 136:
			array = stage136Data;
			break;
		case 137:
			array = stage137Data;
			break;
		case 138:
			array = stage138Data;
			break;
		case 139:
			array = stage139Data;
			break;
		case 140:
			array = stage140Data;
			break;
		case 141:
			array = stage141Data;
			break;
		case 142:
			array = stage142Data;
			break;
		case 143:
			array = stage143Data;
			break;
		case 144:
			array = stage144Data;
			break;
		case 145:
			array = stage145Data;
			break;
		case 146:
			array = stage146Data;
			break;
		case 147:
			array = stage147Data;
			break;
		case 148:
			array = stage148Data;
			break;
		case 149:
			array = stage149Data;
			break;
		case 150:
			array = stage150Data;
			break;
		case 151:
			array = stage151Data;
			break;
		case 152:
			array = stage152Data;
			break;
		case 153:
			array = stage153Data;
			break;
		case 154:
			array = stage154Data;
			break;
		case 155:
			array = stage155Data;
			break;
		case 156:
			array = stage156Data;
			break;
		case 157:
			array = stage157Data;
			break;
		case 158:
			array = stage158Data;
			break;
		case 159:
			array = stage159Data;
			break;
		case 160:
			array = stage160Data;
			break;
		case 161:
			array = stage161Data;
			break;
		case 162:
			array = stage162Data;
			break;
		case 163:
			array = stage163Data;
			break;
		case 164:
			array = stage164Data;
			break;
		case 165:
			array = stage165Data;
			break;
		case 166:
			array = stage166Data;
			break;
		case 167:
			array = stage167Data;
			break;
		case 168:
			array = stage168Data;
			break;
		case 169:
			array = stage169Data;
			break;
		case 170:
			array = stage170Data;
			break;
		case 171:
			array = stage171Data;
			break;
		case 172:
			array = stage172Data;
			break;
		case 173:
			array = stage173Data;
			break;
		case 174:
			array = stage174Data;
			break;
		case 175:
			array = stage175Data;
			break;
		case 176:
			array = stage176Data;
			break;
		case 177:
			array = stage177Data;
			break;
		case 178:
			array = stage178Data;
			break;
		case 179:
			array = stage179Data;
			break;
		case 180:
			array = stage180Data;
			break;
		case 181:
			array = stage181Data;
			break;
		case 182:
			array = stage182Data;
			break;
		case 183:
			array = stage183Data;
			break;
		case 184:
			array = stage184Data;
			break;
		case 185:
			array = stage185Data;
			break;
		case 186:
			array = stage186Data;
			break;
		case 187:
			array = stage187Data;
			break;
		case 188:
			array = stage188Data;
			break;
		case 189:
			array = stage189Data;
			break;
		case 190:
			array = stage190Data;
			break;
		case 191:
			array = stage191Data;
			break;
		case 192:
			array = stage192Data;
			break;
		case 193:
			array = stage193Data;
			break;
		case 194:
			array = stage194Data;
			break;
		case 195:
			array = stage195Data;
			break;
		case 196:
			array = stage196Data;
			break;
		case 197:
			array = stage197Data;
			break;
		case 198:
			array = stage198Data;
			break;
		case 199:
			array = stage199Data;
			break;
		case 200:
			array = stage200Data;
			break;
		case 201:
			array = stage201Data;
			break;
		case 202:
			array = stage202Data;
			break;
		case 203:
			array = stage203Data;
			break;
		case 204:
			array = stage204Data;
			break;
		case 205:
			array = stage205Data;
			break;
		case 206:
			array = stage206Data;
			break;
		case 207:
			array = stage207Data;
			break;
		case 208:
			array = stage208Data;
			break;
		case 209:
			array = stage209Data;
			break;
		case 210:
			array = stage210Data;
			break;
		case 211:
			array = stage211Data;
			break;
		case 212:
			array = stage212Data;
			break;
		case 213:
			array = stage213Data;
			break;
		case 214:
			array = stage214Data;
			break;
		case 215:
			array = stage215Data;
			break;
		case 216:
			array = stage216Data;
			break;
		case 217:
			array = stage217Data;
			break;
		case 218:
			array = stage218Data;
			break;
		case 219:
			array = stage219Data;
			break;
		case 220:
			array = stage220Data;
			break;
		case 221:
			array = stage221Data;
			break;
		case 222:
			array = stage222Data;
			break;
		case 223:
			array = stage223Data;
			break;
		case 224:
			array = stage224Data;
			break;
		case 225:
			array = stage225Data;
			break;
		case 226:
			array = stage226Data;
			break;
		case 227:
			array = stage227Data;
			break;
		case 228:
			array = stage228Data;
			break;
		case 229:
			array = stage229Data;
			break;
		case 230:
			array = stage230Data;
			break;
		case 231:
			array = stage231Data;
			break;
		case 232:
			array = stage232Data;
			break;
		case 233:
			array = stage233Data;
			break;
		case 234:
			array = stage234Data;
			break;
		case 235:
			array = stage235Data;
			break;
		case 236:
			array = stage236Data;
			break;
		case 237:
			array = stage237Data;
			break;
		case 238:
			array = stage238Data;
			break;
		case 239:
			array = stage239Data;
			break;
		case 240:
			array = stage240Data;
			break;
		case 241:
			array = stage241Data;
			break;
		case 242:
			array = stage242Data;
			break;
		case 243:
			array = stage243Data;
			break;
		case 244:
			array = stage244Data;
			break;
		case 245:
			array = stage245Data;
			break;
		case 246:
			array = stage246Data;
			break;
		case 247:
			array = stage247Data;
			break;
		case 248:
			array = stage248Data;
			break;
		case 249:
			array = stage249Data;
			break;
		case 250:
			array = stage250Data;
			break;
		case 251:
			array = stage251Data;
			break;
		case 252:
			array = stage252Data;
			break;
		case 253:
			array = stage253Data;
			break;
		case 254:
			array = stage254Data;
			break;
		case 255:
			array = stage255Data;
			break;
		case 256:
			array = stage256Data;
			break;
		case 257:
			array = stage257Data;
			break;
		case 258:
			array = stage258Data;
			break;
		case 259:
			array = stage259Data;
			break;
		case 260:
			array = stage260Data;
			break;
		case 261:
			array = stage261Data;
			break;
		case 262:
			array = stage262Data;
			break;
		case 263:
			array = stage263Data;
			break;
		case 264:
			array = stage264Data;
			break;
		case 265:
			array = stage265Data;
			break;
		case 266:
			array = stage266Data;
			break;
		case 267:
			array = stage267Data;
			break;
		case 268:
			array = stage268Data;
			break;
		case 269:
			array = stage269Data;
			break;
		case 270:
			array = stage270Data;
			break;
		case 271:
			array = stage271Data;
			break;
		case 272:
			array = stage272Data;
			break;
		case 273:
			array = stage273Data;
			break;
		case 274:
			array = stage274Data;
			break;
		case 275:
			array = stage275Data;
			break;
		case 276:
			array = stage276Data;
			break;
		case 277:
			array = stage277Data;
			break;
		case 278:
			array = stage278Data;
			break;
		case 279:
			array = stage279Data;
			break;
		case 280:
			array = stage280Data;
			break;
		case 281:
			array = stage281Data;
			break;
		case 282:
			array = stage282Data;
			break;
		case 283:
			array = stage283Data;
			break;
		case 284:
			array = stage284Data;
			break;
		case 285:
			array = stage285Data;
			break;
		case 286:
			array = stage286Data;
			break;
		case 287:
			array = stage287Data;
			break;
		case 288:
			array = stage288Data;
			break;
		case 289:
			array = stage289Data;
			break;
		case 290:
			array = stage290Data;
			break;
		case 291:
			array = stage291Data;
			break;
		case 292:
			array = stage292Data;
			break;
		case 293:
			array = stage293Data;
			break;
		case 294:
			array = stage294Data;
			break;
		case 295:
			array = stage295Data;
			break;
		case 296:
			array = stage296Data;
			break;
		case 297:
			array = stage297Data;
			break;
		case 298:
			array = stage298Data;
			break;
		case 299:
			array = stage299Data;
			break;
		// C# rejects duplicate case labels, so one stage number can never map to two grids. The
		// reverse is not checked: two different labels could name the same stageNData member, and
		// nothing here would notice.
		case 300:
			array = stage300Data;
			break;
		case 301:
			array = stage301Data;
			break;
		case 302:
			array = stage302Data;
			break;
		case 303:
			array = stage303Data;
			break;
		case 304:
			array = stage304Data;
			break;
		case 305:
			array = stage305Data;
			break;
		case 306:
			array = stage306Data;
			break;
		case 307:
			array = stage307Data;
			break;
		case 308:
			array = stage308Data;
			break;
		case 309:
			array = stage309Data;
			break;
		case 310:
			array = stage310Data;
			break;
		case 311:
			array = stage311Data;
			break;
		case 312:
			array = stage312Data;
			break;
		case 313:
			array = stage313Data;
			break;
		case 314:
			array = stage314Data;
			break;
		case 315:
			array = stage315Data;
			break;
		case 316:
			array = stage316Data;
			break;
		case 317:
			array = stage317Data;
			break;
		case 318:
			array = stage318Data;
			break;
		case 319:
			array = stage319Data;
			break;
		case 320:
			array = stage320Data;
			break;
		case 321:
			array = stage321Data;
			break;
		case 322:
			array = stage322Data;
			break;
		case 323:
			array = stage323Data;
			break;
		case 324:
			array = stage324Data;
			break;
		case 325:
			array = stage325Data;
			break;
		case 326:
			array = stage326Data;
			break;
		case 327:
			array = stage327Data;
			break;
		case 328:
			array = stage328Data;
			break;
		case 329:
			array = stage329Data;
			break;
		case 330:
			array = stage330Data;
			break;
		case 331:
			array = stage331Data;
			break;
		case 332:
			array = stage332Data;
			break;
		case 333:
			array = stage333Data;
			break;
		case 334:
			array = stage334Data;
			break;
		case 335:
			array = stage335Data;
			break;
		case 336:
			array = stage336Data;
			break;
		case 337:
			array = stage337Data;
			break;
		case 338:
			array = stage338Data;
			break;
		case 339:
			array = stage339Data;
			break;
		case 340:
			array = stage340Data;
			break;
		case 341:
			array = stage341Data;
			break;
		case 342:
			array = stage342Data;
			break;
		case 343:
			array = stage343Data;
			break;
		case 344:
			array = stage344Data;
			break;
		case 345:
			array = stage345Data;
			break;
		case 346:
			array = stage346Data;
			break;
		case 347:
			array = stage347Data;
			break;
		case 348:
			array = stage348Data;
			break;
		case 349:
			array = stage349Data;
			break;
		case 350:
			array = stage350Data;
			break;
		case 351:
			array = stage351Data;
			break;
		case 352:
			array = stage352Data;
			break;
		case 353:
			array = stage353Data;
			break;
		case 354:
			array = stage354Data;
			break;
		case 355:
			array = stage355Data;
			break;
		case 356:
			array = stage356Data;
			break;
		case 357:
			array = stage357Data;
			break;
		case 358:
			array = stage358Data;
			break;
		case 359:
			array = stage359Data;
			break;
		case 360:
			array = stage360Data;
			break;
		case 361:
			array = stage361Data;
			break;
		case 362:
			array = stage362Data;
			break;
		case 363:
			array = stage363Data;
			break;
		case 364:
			array = stage364Data;
			break;
		case 365:
			array = stage365Data;
			break;
		case 366:
			array = stage366Data;
			break;
		case 367:
			array = stage367Data;
			break;
		case 368:
			array = stage368Data;
			break;
		case 369:
			array = stage369Data;
			break;
		case 370:
			array = stage370Data;
			break;
		case 371:
			array = stage371Data;
			break;
		case 372:
			array = stage372Data;
			break;
		case 373:
			array = stage373Data;
			break;
		case 374:
			array = stage374Data;
			break;
		case 375:
			array = stage375Data;
			break;
		case 376:
			array = stage376Data;
			break;
		case 377:
			array = stage377Data;
			break;
		case 378:
			array = stage378Data;
			break;
		case 379:
			array = stage379Data;
			break;
		case 380:
			array = stage380Data;
			break;
		case 381:
			array = stage381Data;
			break;
		case 382:
			array = stage382Data;
			break;
		case 383:
			array = stage383Data;
			break;
		case 384:
			array = stage384Data;
			break;
		case 385:
			array = stage385Data;
			break;
		case 386:
			array = stage386Data;
			break;
		case 387:
			array = stage387Data;
			break;
		case 388:
			array = stage388Data;
			break;
		case 389:
			array = stage389Data;
			break;
		case 390:
			array = stage390Data;
			break;
		case 391:
			array = stage391Data;
			break;
		case 392:
			array = stage392Data;
			break;
		case 393:
			array = stage393Data;
			break;
		case 394:
			array = stage394Data;
			break;
		case 395:
			array = stage395Data;
			break;
		case 396:
			array = stage396Data;
			break;
		case 397:
			array = stage397Data;
			break;
		case 398:
			array = stage398Data;
			break;
		case 399:
			array = stage399Data;
			break;
		case 400:
			array = stage400Data;
			break;
		case 401:
			array = stage401Data;
			break;
		case 402:
			array = stage402Data;
			break;
		case 403:
			array = stage403Data;
			break;
		case 404:
			array = stage404Data;
			break;
		case 405:
			array = stage405Data;
			break;
		case 406:
			array = stage406Data;
			break;
		case 407:
			array = stage407Data;
			break;
		case 408:
			array = stage408Data;
			break;
		case 409:
			array = stage409Data;
			break;
		case 410:
			array = stage410Data;
			break;
		case 411:
			array = stage411Data;
			break;
		case 412:
			array = stage412Data;
			break;
		case 413:
			array = stage413Data;
			break;
		case 414:
			array = stage414Data;
			break;
		case 415:
			array = stage415Data;
			break;
		case 416:
			array = stage416Data;
			break;
		case 417:
			array = stage417Data;
			break;
		case 418:
			array = stage418Data;
			break;
		case 419:
			array = stage419Data;
			break;
		case 420:
			array = stage420Data;
			break;
		case 421:
			array = stage421Data;
			break;
		case 422:
			array = stage422Data;
			break;
		case 423:
			array = stage423Data;
			break;
		case 424:
			array = stage424Data;
			break;
		case 425:
			array = stage425Data;
			break;
		case 426:
			array = stage426Data;
			break;
		case 427:
			array = stage427Data;
			break;
		case 428:
			array = stage428Data;
			break;
		case 429:
			array = stage429Data;
			break;
		case 430:
			array = stage430Data;
			break;
		case 431:
			array = stage431Data;
			break;
		case 432:
			array = stage432Data;
			break;
		case 433:
			array = stage433Data;
			break;
		case 434:
			array = stage434Data;
			break;
		case 435:
			array = stage435Data;
			break;
		case 436:
			array = stage436Data;
			break;
		case 437:
			array = stage437Data;
			break;
		case 438:
			array = stage438Data;
			break;
		case 439:
			array = stage439Data;
			break;
		case 440:
			array = stage440Data;
			break;
		case 441:
			array = stage441Data;
			break;
		case 442:
			array = stage442Data;
			break;
		case 443:
			array = stage443Data;
			break;
		case 444:
			array = stage444Data;
			break;
		case 445:
			array = stage445Data;
			break;
		case 446:
			array = stage446Data;
			break;
		case 447:
			array = stage447Data;
			break;
		case 448:
			array = stage448Data;
			break;
		case 449:
			array = stage449Data;
			break;
		// Each label must name the member with the same number, here 450 and stage450Data. The
		// language only checks that labels are unique, not that they agree with the member name. A
		// pasted line with a stale number would still compile and would quietly serve another
		// stage's layout.
		case 450:
			array = stage450Data;
			break;
		case 451:
			array = stage451Data;
			break;
		case 452:
			array = stage452Data;
			break;
		case 453:
			array = stage453Data;
			break;
		case 454:
			array = stage454Data;
			break;
		case 455:
			array = stage455Data;
			break;
		case 456:
			array = stage456Data;
			break;
		case 457:
			array = stage457Data;
			break;
		case 458:
			array = stage458Data;
			break;
		case 459:
			array = stage459Data;
			break;
		case 460:
			array = stage460Data;
			break;
		case 461:
			array = stage461Data;
			break;
		case 462:
			array = stage462Data;
			break;
		case 463:
			array = stage463Data;
			break;
		case 464:
			array = stage464Data;
			break;
		case 465:
			array = stage465Data;
			break;
		case 466:
			array = stage466Data;
			break;
		case 467:
			array = stage467Data;
			break;
		case 468:
			array = stage468Data;
			break;
		case 469:
			array = stage469Data;
			break;
		case 470:
			array = stage470Data;
			break;
		case 471:
			array = stage471Data;
			break;
		case 472:
			array = stage472Data;
			break;
		case 473:
			array = stage473Data;
			break;
		case 474:
			array = stage474Data;
			break;
		case 475:
			array = stage475Data;
			break;
		case 476:
			array = stage476Data;
			break;
		case 477:
			array = stage477Data;
			break;
		case 478:
			array = stage478Data;
			break;
		case 479:
			array = stage479Data;
			break;
		case 480:
			array = stage480Data;
			break;
		case 481:
			array = stage481Data;
			break;
		case 482:
			array = stage482Data;
			break;
		case 483:
			array = stage483Data;
			break;
		case 484:
			array = stage484Data;
			break;
		case 485:
			array = stage485Data;
			break;
		case 486:
			array = stage486Data;
			break;
		case 487:
			array = stage487Data;
			break;
		case 488:
			array = stage488Data;
			break;
		case 489:
			array = stage489Data;
			break;
		case 490:
			array = stage490Data;
			break;
		case 491:
			array = stage491Data;
			break;
		case 492:
			array = stage492Data;
			break;
		case 493:
			array = stage493Data;
			break;
		case 494:
			array = stage494Data;
			break;
		case 495:
			array = stage495Data;
			break;
		case 496:
			array = stage496Data;
			break;
		case 497:
			array = stage497Data;
			break;
		case 498:
			array = stage498Data;
			break;
		case 499:
			array = stage499Data;
			break;
		// The labels run in ascending order only for readability. Matching depends on the value
		// alone, so moving a case elsewhere in the switch changes nothing about which grid a
		// number gets.
		case 500:
			array = stage500Data;
			break;
		case 501:
			array = stage501Data;
			break;
		case 502:
			array = stage502Data;
			break;
		case 503:
			array = stage503Data;
			break;
		case 504:
			array = stage504Data;
			break;
		case 505:
			array = stage505Data;
			break;
		case 506:
			array = stage506Data;
			break;
		case 507:
			array = stage507Data;
			break;
		case 508:
			array = stage508Data;
			break;
		case 509:
			array = stage509Data;
			break;
		case 510:
			array = stage510Data;
			break;
		case 511:
			array = stage511Data;
			break;
		case 512:
			array = stage512Data;
			break;
		case 513:
			array = stage513Data;
			break;
		case 514:
			array = stage514Data;
			break;
		case 515:
			array = stage515Data;
			break;
		case 516:
			array = stage516Data;
			break;
		case 517:
			array = stage517Data;
			break;
		case 518:
			array = stage518Data;
			break;
		case 519:
			array = stage519Data;
			break;
		case 520:
			array = stage520Data;
			break;
		case 521:
			array = stage521Data;
			break;
		case 522:
			array = stage522Data;
			break;
		case 523:
			array = stage523Data;
			break;
		case 524:
			array = stage524Data;
			break;
		case 525:
			array = stage525Data;
			break;
		case 526:
			array = stage526Data;
			break;
		case 527:
			array = stage527Data;
			break;
		case 528:
			array = stage528Data;
			break;
		case 529:
			array = stage529Data;
			break;
		case 530:
			array = stage530Data;
			break;
		case 531:
			array = stage531Data;
			break;
		case 532:
			array = stage532Data;
			break;
		case 533:
			array = stage533Data;
			break;
		case 534:
			array = stage534Data;
			break;
		case 535:
			array = stage535Data;
			break;
		case 536:
			array = stage536Data;
			break;
		case 537:
			array = stage537Data;
			break;
		case 538:
			array = stage538Data;
			break;
		case 539:
			array = stage539Data;
			break;
		case 540:
			array = stage540Data;
			break;
		case 541:
			array = stage541Data;
			break;
		case 542:
			array = stage542Data;
			break;
		case 543:
			array = stage543Data;
			break;
		case 544:
			array = stage544Data;
			break;
		case 545:
			array = stage545Data;
			break;
		case 546:
			array = stage546Data;
			break;
		case 547:
			array = stage547Data;
			break;
		case 548:
			array = stage548Data;
			break;
		case 549:
			array = stage549Data;
			break;
		case 550:
			array = stage550Data;
			break;
		case 551:
			array = stage551Data;
			break;
		case 552:
			array = stage552Data;
			break;
		case 553:
			array = stage553Data;
			break;
		case 554:
			array = stage554Data;
			break;
		case 555:
			array = stage555Data;
			break;
		case 556:
			array = stage556Data;
			break;
		case 557:
			array = stage557Data;
			break;
		case 558:
			array = stage558Data;
			break;
		case 559:
			array = stage559Data;
			break;
		case 560:
			array = stage560Data;
			break;
		case 561:
			array = stage561Data;
			break;
		case 562:
			array = stage562Data;
			break;
		case 563:
			array = stage563Data;
			break;
		case 564:
			array = stage564Data;
			break;
		case 565:
			array = stage565Data;
			break;
		case 566:
			array = stage566Data;
			break;
		case 567:
			array = stage567Data;
			break;
		case 568:
			array = stage568Data;
			break;
		case 569:
			array = stage569Data;
			break;
		case 570:
			array = stage570Data;
			break;
		case 571:
			array = stage571Data;
			break;
		case 572:
			array = stage572Data;
			break;
		case 573:
			array = stage573Data;
			break;
		case 574:
			array = stage574Data;
			break;
		case 575:
			array = stage575Data;
			break;
		case 576:
			array = stage576Data;
			break;
		case 577:
			array = stage577Data;
			break;
		case 578:
			array = stage578Data;
			break;
		case 579:
			array = stage579Data;
			break;
		case 580:
			array = stage580Data;
			break;
		case 581:
			array = stage581Data;
			break;
		case 582:
			array = stage582Data;
			break;
		case 583:
			array = stage583Data;
			break;
		case 584:
			array = stage584Data;
			break;
		case 585:
			array = stage585Data;
			break;
		case 586:
			array = stage586Data;
			break;
		case 587:
			array = stage587Data;
			break;
		case 588:
			array = stage588Data;
			break;
		case 589:
			array = stage589Data;
			break;
		case 590:
			array = stage590Data;
			break;
		case 591:
			array = stage591Data;
			break;
		case 592:
			array = stage592Data;
			break;
		case 593:
			array = stage593Data;
			break;
		case 594:
			array = stage594Data;
			break;
		case 595:
			array = stage595Data;
			break;
		case 596:
			array = stage596Data;
			break;
		case 597:
			array = stage597Data;
			break;
		case 598:
			array = stage598Data;
			break;
		case 599:
			array = stage599Data;
			break;
		case 600:
			array = stage600Data;
			break;
		case 601:
			array = stage601Data;
			break;
		case 602:
			array = stage602Data;
			break;
		case 603:
			array = stage603Data;
			break;
		case 604:
			array = stage604Data;
			break;
		case 605:
			array = stage605Data;
			break;
		case 606:
			array = stage606Data;
			break;
		case 607:
			array = stage607Data;
			break;
		case 608:
			array = stage608Data;
			break;
		case 609:
			array = stage609Data;
			break;
		case 610:
			array = stage610Data;
			break;
		case 611:
			array = stage611Data;
			break;
		case 612:
			array = stage612Data;
			break;
		case 613:
			array = stage613Data;
			break;
		case 614:
			array = stage614Data;
			break;
		case 615:
			array = stage615Data;
			break;
		case 616:
			array = stage616Data;
			break;
		case 617:
			array = stage617Data;
			break;
		case 618:
			array = stage618Data;
			break;
		case 619:
			array = stage619Data;
			break;
		case 620:
			array = stage620Data;
			break;
		case 621:
			array = stage621Data;
			break;
		case 622:
			array = stage622Data;
			break;
		case 623:
			array = stage623Data;
			break;
		case 624:
			array = stage624Data;
			break;
		case 625:
			array = stage625Data;
			break;
		case 626:
			array = stage626Data;
			break;
		case 627:
			array = stage627Data;
			break;
		case 628:
			array = stage628Data;
			break;
		case 629:
			array = stage629Data;
			break;
		case 630:
			array = stage630Data;
			break;
		case 631:
			array = stage631Data;
			break;
		case 632:
			array = stage632Data;
			break;
		case 633:
			array = stage633Data;
			break;
		case 634:
			array = stage634Data;
			break;
		case 635:
			array = stage635Data;
			break;
		case 636:
			array = stage636Data;
			break;
		case 637:
			array = stage637Data;
			break;
		case 638:
			array = stage638Data;
			break;
		case 639:
			array = stage639Data;
			break;
		case 640:
			array = stage640Data;
			break;
		case 641:
			array = stage641Data;
			break;
		case 642:
			array = stage642Data;
			break;
		case 643:
			array = stage643Data;
			break;
		case 644:
			array = stage644Data;
			break;
		case 645:
			array = stage645Data;
			break;
		case 646:
			array = stage646Data;
			break;
		case 647:
			array = stage647Data;
			break;
		case 648:
			array = stage648Data;
			break;
		case 649:
			array = stage649Data;
			break;
		case 650:
			array = stage650Data;
			break;
		case 651:
			array = stage651Data;
			break;
		case 652:
			array = stage652Data;
			break;
		case 653:
			array = stage653Data;
			break;
		case 654:
			array = stage654Data;
			break;
		case 655:
			array = stage655Data;
			break;
		case 656:
			array = stage656Data;
			break;
		case 657:
			array = stage657Data;
			break;
		case 658:
			array = stage658Data;
			break;
		case 659:
			array = stage659Data;
			break;
		case 660:
			array = stage660Data;
			break;
		case 661:
			array = stage661Data;
			break;
		case 662:
			array = stage662Data;
			break;
		case 663:
			array = stage663Data;
			break;
		case 664:
			array = stage664Data;
			break;
		case 665:
			array = stage665Data;
			break;
		case 666:
			array = stage666Data;
			break;
		case 667:
			array = stage667Data;
			break;
		case 668:
			array = stage668Data;
			break;
		case 669:
			array = stage669Data;
			break;
		case 670:
			array = stage670Data;
			break;
		case 671:
			array = stage671Data;
			break;
		case 672:
			array = stage672Data;
			break;
		case 673:
			array = stage673Data;
			break;
		case 674:
			array = stage674Data;
			break;
		case 675:
			array = stage675Data;
			break;
		case 676:
			array = stage676Data;
			break;
		case 677:
			array = stage677Data;
			break;
		case 678:
			array = stage678Data;
			break;
		case 679:
			array = stage679Data;
			break;
		case 680:
			array = stage680Data;
			break;
		case 681:
			array = stage681Data;
			break;
		case 682:
			array = stage682Data;
			break;
		case 683:
			array = stage683Data;
			break;
		case 684:
			array = stage684Data;
			break;
		case 685:
			array = stage685Data;
			break;
		case 686:
			array = stage686Data;
			break;
		case 687:
			array = stage687Data;
			break;
		case 688:
			array = stage688Data;
			break;
		case 689:
			array = stage689Data;
			break;
		case 690:
			array = stage690Data;
			break;
		case 691:
			array = stage691Data;
			break;
		case 692:
			array = stage692Data;
			break;
		case 693:
			array = stage693Data;
			break;
		case 694:
			array = stage694Data;
			break;
		case 695:
			array = stage695Data;
			break;
		case 696:
			array = stage696Data;
			break;
		case 697:
			array = stage697Data;
			break;
		case 698:
			array = stage698Data;
			break;
		case 699:
			array = stage699Data;
			break;
		case 700:
			array = stage700Data;
			break;
		case 701:
			array = stage701Data;
			break;
		case 702:
			array = stage702Data;
			break;
		case 703:
			array = stage703Data;
			break;
		case 704:
			array = stage704Data;
			break;
		case 705:
			array = stage705Data;
			break;
		case 706:
			array = stage706Data;
			break;
		case 707:
			array = stage707Data;
			break;
		case 708:
			array = stage708Data;
			break;
		case 709:
			array = stage709Data;
			break;
		case 710:
			array = stage710Data;
			break;
		case 711:
			array = stage711Data;
			break;
		case 712:
			array = stage712Data;
			break;
		case 713:
			array = stage713Data;
			break;
		case 714:
			array = stage714Data;
			break;
		case 715:
			array = stage715Data;
			break;
		case 716:
			array = stage716Data;
			break;
		case 717:
			array = stage717Data;
			break;
		case 718:
			array = stage718Data;
			break;
		case 719:
			array = stage719Data;
			break;
		case 720:
			array = stage720Data;
			break;
		case 721:
			array = stage721Data;
			break;
		case 722:
			array = stage722Data;
			break;
		case 723:
			array = stage723Data;
			break;
		case 724:
			array = stage724Data;
			break;
		case 725:
			array = stage725Data;
			break;
		case 726:
			array = stage726Data;
			break;
		case 727:
			array = stage727Data;
			break;
		case 728:
			array = stage728Data;
			break;
		case 729:
			array = stage729Data;
			break;
		case 730:
			array = stage730Data;
			break;
		case 731:
			array = stage731Data;
			break;
		case 732:
			array = stage732Data;
			break;
		case 733:
			array = stage733Data;
			break;
		case 734:
			array = stage734Data;
			break;
		case 735:
			array = stage735Data;
			break;
		case 736:
			array = stage736Data;
			break;
		case 737:
			array = stage737Data;
			break;
		case 738:
			array = stage738Data;
			break;
		case 739:
			array = stage739Data;
			break;
		case 740:
			array = stage740Data;
			break;
		case 741:
			array = stage741Data;
			break;
		case 742:
			array = stage742Data;
			break;
		case 743:
			array = stage743Data;
			break;
		case 744:
			array = stage744Data;
			break;
		case 745:
			array = stage745Data;
			break;
		case 746:
			array = stage746Data;
			break;
		case 747:
			array = stage747Data;
			break;
		case 748:
			array = stage748Data;
			break;
		case 749:
			array = stage749Data;
			break;
		case 750:
			array = stage750Data;
			break;
		case 751:
			array = stage751Data;
			break;
		case 752:
			array = stage752Data;
			break;
		case 753:
			array = stage753Data;
			break;
		case 754:
			array = stage754Data;
			break;
		case 755:
			array = stage755Data;
			break;
		case 756:
			array = stage756Data;
			break;
		case 757:
			array = stage757Data;
			break;
		case 758:
			array = stage758Data;
			break;
		case 759:
			array = stage759Data;
			break;
		case 760:
			array = stage760Data;
			break;
		case 761:
			array = stage761Data;
			break;
		case 762:
			array = stage762Data;
			break;
		case 763:
			array = stage763Data;
			break;
		case 764:
			array = stage764Data;
			break;
		case 765:
			array = stage765Data;
			break;
		case 766:
			array = stage766Data;
			break;
		case 767:
			array = stage767Data;
			break;
		case 768:
			array = stage768Data;
			break;
		case 769:
			array = stage769Data;
			break;
		case 770:
			array = stage770Data;
			break;
		case 771:
			array = stage771Data;
			break;
		case 772:
			array = stage772Data;
			break;
		case 773:
			array = stage773Data;
			break;
		case 774:
			array = stage774Data;
			break;
		case 775:
			array = stage775Data;
			break;
		case 776:
			array = stage776Data;
			break;
		case 777:
			array = stage777Data;
			break;
		case 778:
			array = stage778Data;
			break;
		case 779:
			array = stage779Data;
			break;
		case 780:
			array = stage780Data;
			break;
		case 781:
			array = stage781Data;
			break;
		case 782:
			array = stage782Data;
			break;
		case 783:
			array = stage783Data;
			break;
		case 784:
			array = stage784Data;
			break;
		case 785:
			array = stage785Data;
			break;
		case 786:
			array = stage786Data;
			break;
		case 787:
			array = stage787Data;
			break;
		case 788:
			array = stage788Data;
			break;
		case 789:
			array = stage789Data;
			break;
		case 790:
			array = stage790Data;
			break;
		case 791:
			array = stage791Data;
			break;
		case 792:
			array = stage792Data;
			break;
		case 793:
			array = stage793Data;
			break;
		case 794:
			array = stage794Data;
			break;
		case 795:
			array = stage795Data;
			break;
		case 796:
			array = stage796Data;
			break;
		case 797:
			array = stage797Data;
			break;
		case 798:
			array = stage798Data;
			break;
		case 799:
			array = stage799Data;
			break;
		case 800:
			array = stage800Data;
			break;
		case 801:
			array = stage801Data;
			break;
		case 802:
			array = stage802Data;
			break;
		case 803:
			array = stage803Data;
			break;
		case 804:
			array = stage804Data;
			break;
		case 805:
			array = stage805Data;
			break;
		case 806:
			array = stage806Data;
			break;
		case 807:
			array = stage807Data;
			break;
		case 808:
			array = stage808Data;
			break;
		case 809:
			array = stage809Data;
			break;
		case 810:
			array = stage810Data;
			break;
		case 811:
			array = stage811Data;
			break;
		case 812:
			array = stage812Data;
			break;
		case 813:
			array = stage813Data;
			break;
		case 814:
			array = stage814Data;
			break;
		case 815:
			array = stage815Data;
			break;
		case 816:
			array = stage816Data;
			break;
		case 817:
			array = stage817Data;
			break;
		case 818:
			array = stage818Data;
			break;
		case 819:
			array = stage819Data;
			break;
		case 820:
			array = stage820Data;
			break;
		case 821:
			array = stage821Data;
			break;
		case 822:
			array = stage822Data;
			break;
		case 823:
			array = stage823Data;
			break;
		case 824:
			array = stage824Data;
			break;
		case 825:
			array = stage825Data;
			break;
		case 826:
			array = stage826Data;
			break;
		case 827:
			array = stage827Data;
			break;
		case 828:
			array = stage828Data;
			break;
		case 829:
			array = stage829Data;
			break;
		case 830:
			array = stage830Data;
			break;
		case 831:
			array = stage831Data;
			break;
		case 832:
			array = stage832Data;
			break;
		case 833:
			array = stage833Data;
			break;
		case 834:
			array = stage834Data;
			break;
		case 835:
			array = stage835Data;
			break;
		case 836:
			array = stage836Data;
			break;
		case 837:
			array = stage837Data;
			break;
		case 838:
			array = stage838Data;
			break;
		case 839:
			array = stage839Data;
			break;
		case 840:
			array = stage840Data;
			break;
		case 841:
			array = stage841Data;
			break;
		case 842:
			array = stage842Data;
			break;
		case 843:
			array = stage843Data;
			break;
		case 844:
			array = stage844Data;
			break;
		case 845:
			array = stage845Data;
			break;
		case 846:
			array = stage846Data;
			break;
		case 847:
			array = stage847Data;
			break;
		case 848:
			array = stage848Data;
			break;
		case 849:
			array = stage849Data;
			break;
		case 850:
			array = stage850Data;
			break;
		case 851:
			array = stage851Data;
			break;
		case 852:
			array = stage852Data;
			break;
		case 853:
			array = stage853Data;
			break;
		case 854:
			array = stage854Data;
			break;
		case 855:
			array = stage855Data;
			break;
		case 856:
			array = stage856Data;
			break;
		case 857:
			array = stage857Data;
			break;
		case 858:
			array = stage858Data;
			break;
		case 859:
			array = stage859Data;
			break;
		case 860:
			array = stage860Data;
			break;
		case 861:
			array = stage861Data;
			break;
		case 862:
			array = stage862Data;
			break;
		case 863:
			array = stage863Data;
			break;
		case 864:
			array = stage864Data;
			break;
		case 865:
			array = stage865Data;
			break;
		case 866:
			array = stage866Data;
			break;
		case 867:
			array = stage867Data;
			break;
		case 868:
			array = stage868Data;
			break;
		case 869:
			array = stage869Data;
			break;
		case 870:
			array = stage870Data;
			break;
		case 871:
			array = stage871Data;
			break;
		case 872:
			array = stage872Data;
			break;
		case 873:
			array = stage873Data;
			break;
		case 874:
			array = stage874Data;
			break;
		case 875:
			array = stage875Data;
			break;
		case 876:
			array = stage876Data;
			break;
		case 877:
			array = stage877Data;
			break;
		case 878:
			array = stage878Data;
			break;
		case 879:
			array = stage879Data;
			break;
		case 880:
			array = stage880Data;
			break;
		case 881:
			array = stage881Data;
			break;
		case 882:
			array = stage882Data;
			break;
		case 883:
			array = stage883Data;
			break;
		case 884:
			array = stage884Data;
			break;
		case 885:
			array = stage885Data;
			break;
		case 886:
			array = stage886Data;
			break;
		case 887:
			array = stage887Data;
			break;
		case 888:
			array = stage888Data;
			break;
		case 889:
			array = stage889Data;
			break;
		case 890:
			array = stage890Data;
			break;
		case 891:
			array = stage891Data;
			break;
		case 892:
			array = stage892Data;
			break;
		case 893:
			array = stage893Data;
			break;
		case 894:
			array = stage894Data;
			break;
		case 895:
			array = stage895Data;
			break;
		case 896:
			array = stage896Data;
			break;
		case 897:
			array = stage897Data;
			break;
		case 898:
			array = stage898Data;
			break;
		case 899:
			array = stage899Data;
			break;
		// A stage beyond 904 needs a new case here as well as its stageNData member. Without the
		// case, the new grid is never reachable and this method keeps returning null for that
		// number.
		case 900:
			array = stage900Data;
			break;
		case 901:
			array = stage901Data;
			break;
		case 902:
			array = stage902Data;
			break;
		case 903:
			array = stage903Data;
			break;
		// Stage 904 is the highest mapped number. 905 and above take no branch, so array stays
		// null and the caller receives null.
		case 904:
			array = stage904Data;
			break;
		}
		// This call runs after the switch for every stage, mapped or not, so a miss such as 905
		// still passes 905 through. Any value it returns is dropped, so only its side effects, if
		// any, matter here. Because it runs before the return, an exception from it means the grid
		// already chosen is never handed back.
		GetStageFrameDataArray(stage);
		// Returns the chosen grid, or null when no case matched, for example for stage 0 or 905.
		return array;
	}
}
