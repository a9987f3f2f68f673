/*
 * Maps the internal article condition to Cdiscount's product condition. Several internal grades
 * collapse into one Cdiscount value, such as packaging damage and demo goods becoming LikeNew.
 */
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Marketplace.CDiscountAPI;

namespace Draderel.Marketplace.Cdiscount
{
	public static class CdiscountConverters
	{
		public static ProductConditionEnum ConvertToCdiscountProductCondition(Condition condition)
		{
			switch (condition)
			{
				case Condition.wieNeu:
				case Condition.verpackungschaden:
				case Condition.demoWare:
					return ProductConditionEnum.LikeNew;
				case Condition.sehrGut:
					return ProductConditionEnum.VeryGoodState;
				case Condition.gut:
				case Condition.bWare:
					return ProductConditionEnum.GoodState;
				case Condition.akzeptabel:
				case Condition.antik:
				case Condition.defekt:
					return ProductConditionEnum.AverageState;
				case Condition.überholt:
					return ProductConditionEnum.Refurbished;
				// Any condition without a case here is sent as New.
				default:
					return ProductConditionEnum.New;
			}
		}
	}
}
