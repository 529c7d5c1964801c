using UnityEngine;

/// <summary>
/// Enum of seventeen members numbered 0 to 16 in the declared order; a default value is beijing.
/// </summary>
public enum YiJianBuZhiType{
	beijing,
	wutai,
	ttai,
	zhuoyi,
	yizi,
	diaoding,
	dengguang6,
	dengguang,
	dengguang8,
	dengguang10,
    wutaidengguang,
	qiandaoqu,
	changwaiqu,
	zhuohua,
	listpoint,
	qiandaozhuo,
	beijinghua
}
