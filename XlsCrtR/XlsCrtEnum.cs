namespace XlsCrtR
{
	// エラー情報
	public enum xlErrorNo
	{
		errNoError = 0,			// エラーなし
		errDontOpen = 1,		// ファイルのオープン出来ない
		errFileHandle = 2,		// ファイルハンドルエラー
		errNotOpen = 3,			// ファイル未オープン
		errSheetNo = 4,			// シートNo異常
		errWrite = 5,			// 書込ができない
		errAction = 6,			// 処理動作指定エラー
		errDataCat = 7,			// データ部分指定異常
		errErrorValue = 8,		// セルのエラー値の出力指定エラー
		errComboFile = 9,		// コンボボックスファイル名エラー
		errClear = 20,			// 行無しデータコピー出来ない
		errCopy = 21,			// 行属性コピー出来ない
		errPaste = 22,			// 行属性貼付け出来ない
		errInsert = 23,			// 行挿入設定範囲が異常
		errDelete = 24,			// 行属性を設定する範囲が異常
		errLength = 31,			// 文字列長さ異常
		errLocate = 32,			// 不正な配置
		errAttr = 33,			// 属性配列数異常
		errParam = 34,			// パラメータの指定異常
		errNoData = 35,			// データが無い（データ部が未設定） 
		errEndOfData = 36,		// データ終端
		errVarPoint = 37,		// ポイント数が規定外
		errBreakCount = 38,		// 改ページ指定数異常
		errMemory1 = 40,		// メモリ確保エラー１
		errMemory2 = 41,		// メモリ確保エラー２
		errOther = 50,			// その他エラー
		errFunction = 100,		// 関数動作指定エラー
		errCreate = 300,		// ファイル作成失敗
		errTempCreate = 301,	// 一時ファイル作成失敗
		errTempOpen = 302,		// 一時ファイルオープン失敗
		errStream = 303,		// ストリーム異常
		errProtect = 304,		// プロテクト確保エラー

		errDoubleOpen = 305,			// ブックが開かれている
		errMutex = 400,					// ミューテックスの取得失敗
		errMaxFileName = 401,			// Excelファイル名が長過ぎる
		errInvalidFileName = 402,		// イメージファイル名が不正
		errEmbedFile = 403,				// 同じイメージファイル名が使われている
	}

	// セル属性指定定数
	public enum xlAttr
	{
		Format,			// 計算書式設定
		FontName,       // フォント名
		FontPoint,      // フォントポイント数
		FontColor,      // フォント色
		FontStyle,      // フォントスタイル
		FontULine,      // フォント下線
		LineRight,      // 右罫線
		LineLeft,       // 左罫線
		LineTop,        // 上罫線
		LineBottom,     // 下罫線
		LineRightUp,    // 右上罫線
		LineLeftUp,     // 左上罫線
		Box,            // BOX 罫線
		Pattern,        // 塗りつぶしパターン
		BackColor,      // 背景色

		// 配置指定
		PosHorz,        // 水平配置
		PosVert,        // 垂直配置
		PosTurn,        // 回転配置
		OverReturn,     // 折り返し

        // 出力属性
		Fit,            // 縮小して全体表示
		Joint,			// セル結合
        LockCell        // セルの保護
	}

	// 描画定数
	public class xlConst
	{
		// セル枠線 位置
		public const int xlEdgeTop = 1;			// セル枠線位置「上」
		public const int xlEdgeBottom = 2;		// セル枠線位置「下」
		public const int xlEdgeLeft = 3;		// セル枠線位置「左」
		public const int xlEdgeRight = 4;		// セル枠線位置「右」

		// セル枠線状態
		public const int xlLineNone = 0;		// セル枠線状態「なし初期値」
		public const int xlLineThin = 1;		// セル枠線状態「細線」
		public const int xlLineMed = 2;			// セル枠線状態「中線」
		public const int xlLineThick = 3;		// セル枠線状態「太線」
		public const int xlLineDot = 4;			// セル枠線状態「点線」
		public const int xlLineMedDot = 5;		// セル枠線状態「中点線」
		public const int xlLineMedDash = 6;		// セル枠線状態「二点鎖線)」
		public const int xlLineDouble = 7;		// セル枠線状態「二重線」
		public const int xlLineHair = 8;        // セル枠線状態「極細線」
		public const int xlLineDash = 9;		// セル枠線状態「破線」
		public const int xlLineDotSp1 = 11;		// セル枠線状態「細点線」
		public const int xlLineDotThick = 12;	// セル枠線状態「太点線」
		public const int xlLineDotMedSp = 13;	// セル枠線状態「中点線＆細二点鎖線」
		public const int xlLineDotMedStripe = 14;	// セル枠線状態「中点線＆太点線」
		public const int xlLineDashMed = 15;	// セル枠線状態「中破線」
		public const int xlLineDashMed2 = 16;	// セル枠線状態「中破線２」
		public const int xlLineDashStripe = 17;	// セル枠線状態「太破線」
		public const int xlLineDashSp = 18;		// セル枠線状態「破線＆細二点鎖線」
		public const int xlLineDashStripe2 = 19;// セル枠線状態「破線＆太点線」
		public const int xlLineMedDashStripe = 20;	// セル枠線状態「中二点鎖線＆太点線」
		public const int xlLineDashThick = 21;	// セル枠線状態「太破線」
		public const int xlLineDashMedSp = 22;	// セル枠線状態「中破線＆細二点鎖線」
		public const int xlLineDashMedSp2 = 23;	// セル枠線状態「中破線＆細二点鎖線」
		public const int xlLineDashThickSp = 24;// セル枠線状態「太破線＆細二点鎖線」 
		public const int xlLineDashMedDash = 25;// セル枠線状態「二点鎖線＆中二点鎖線」
		public const int xlLineDashMedDash2 = 26;// セル枠線状態「二点鎖線＆中二点鎖線」
		public const int xlLineDashMedDashThick = 27;// セル枠線状態「二点鎖線＆太二点鎖線」

		// セル枠線色
		public const int xlWhite = 0;			// セル枠線色「白」
		public const int xlBlack = 1;			// セル枠線色「黒」
		public const int xlRed = 2;				// セル枠線色「赤」
		public const int xlBlue = 3;			// セル枠線色「青」
		public const int xlYellow = 4;			// セル枠線色「黄」
		public const int xlGreen = 5;			// セル枠線色「緑」

		// フォント
		public const int xlStyleRegular = 0;	// フォント「標準」
		public const int xlStyleItalic = 1;		// フォント「斜体」
		public const int xlStyleBold = 2;		// フォント「太字」
		public const int xlStyleBoldItalic = 3;	// フォント「太字＆斜体」

		// フォント下線
		public const int xlUnderLine = 1;		// フォント下線「1重」
		public const int xlUnderDoubleLine = 2; // フォント下線「二重」
		public const int xlUnderUnder = 33;	// フォント下線「2重下に1重」
		public const int xlUnderWhiteDot = 3;	// フォント下線「白点線」
		public const int xlUnderBlackDot = 4;	// フォント下線「黒点線」
		public const int xlUnderRedDot = 5;		// フォント下線「赤点線」
		public const int xlUnderGreenDot = 6;	// フォント下線「緑点線」
		public const int xlUnderYellowDot = 7;	// フォント下線「黄点線」
		public const int xlUnderBlueDot = 8;	// フォント下線「青点線」

		// セルテキスト水平配置
		public const int xlHAlign_Def = 0;		// デフォルト
		public const int xlHAlign_Left = 1;		// 左寄せ
		public const int xlHAlign_Center = 2;	// 中央
		public const int xlHAlign_Right = 3;	// 右寄せ
		public const int xlHAlign_Dispersion = 7;		// 均等割り付け

		// テキスト垂直配置
		public const int xlVAlign_Def = 0;		// デフォルト
		public const int xlVAlign_Top = 1;		// 上寄せ
		public const int xlVAlign_Center = 2;	// 中央
		public const int xlVAlign_Bottom = 3;	// 下寄せ


		// 文字色
		public const int xlColorWhite = 1;		// 白
		public const int xlColorBlack = 2;		// 黒
		public const int xlColorRed = 3;		// 赤
		public const int xlColorBlue = 4;		// 青
		public const int xlColorYellow = 5;		// 黄
		public const int xlColorGreen = 6;		// 緑
		public const int xlColorMagenta = 7;	// マゼンタ
		public const int xlColorCyan = 8;		// シアン
		public const int xlColorOrange = 9;		// オレンジ

		// 塗りつぶしパターン
		public const int xlPttn_Clear = 0;
		public const int xlPttn_Solid = 1;
		public const int xlPttn_Fine = 2;
		public const int xlPttnFine2 = 3;
		public const int xlPttn_Gray75 = 4;		// 75%
		public const int xlPttn_Gray50 = 5;		// 50%
		public const int xlPttn_Gray25 = 6;		// 25%
		public const int xlPttnGray252 = 7;
		public const int xlPttnGray253 = 8;
		public const int xlPttn_Dot1 = 9;
		public const int xlPttn_Dot2 = 10;
		public const int xlPttn_Dot3 = 11;
		public const int xlPttn_Dot4 = 12;
		public const int xlPttn_Dot5 = 13;
		public const int xlPttn_Dot6 = 14;
		public const int xlPttn_Dot7 = 15;
		public const int xlPttn_Stripe1 = 16;
		public const int xlPttn_Stripe2 = 17;
		public const int xlPttn_Stripe3 = 18;
	}


	// PRINT CENTER
	public class xlPrintCenter
	{
		public const int csXl_No_Center	= 0;	// PRINT CENTER なし
		public const int csXl_Center_V	= 1;	// PRINT CENTER 垂直
		public const int csXl_Center_H	= 2;	// PRINT CENTER 水平
		public const int csXl_Center_VH	= 3;	// PRINT CENTER 垂直水平
	}

	//図形の描画位置
	public class xlShapePos
	{
		public const int PLTOP		= 1;	// 1つ目
		public const int PLSECOND	= 2;	// 2つ目
		public const int PLTHIRD	= 3;	// 3つ目
		public const int PLLAST		= 4;	// 最後
	}

	// 定数
	public class Constants
	{
		public const int XL_FIT_NOTSET	= 0;	// 縮小して全体表示 なし
		public const int XL_FIT_SET		= 1;	// 縮小して全体表示 あり
		public const int XL_FIT_OVER	= 2;	// 縮小して全体表示 あり(折り返しあり)

		public const int XL_NOCHG		= -2;	// 変更なし
		public const int XL_DRAFT_OFF	= 0;
		public const int XL_DRAFT_ON	= 1;

	}

	public enum pxlVerSaveAs
	{
		eVerSaveNone,
		eVer5,
		eVer7,
		eVer8,
		eVer9,
		eVer1,
		eVer11,
		eVer12,
	} ;

	// セル罫線反映範囲
	public enum pxlAreaType
	{
		eAreaNone,
		eArea3dSheet,
		eAreaSheet,
		eAreaActive,
	} ;


	public enum pxlCommentType
	{
		commentNone,			// comment非表示
		commentIndicatorOnly,	// comment Indicatorのみ表示
		commentOnly,			// comment表示
	} ;

	public enum pxlSheetOrderType
	{
		orderNone,		// 印刷順序非設定
		orderLeft,
		orderUp,
	} ;

	public enum pxlRunDir
	{
		runNone,
		runLeft,
		runRight
	} ;



}
