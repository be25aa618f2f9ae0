/*
 * Loads dark-shop goods (item, count, currency and price), skipping rows with no item. GetData
 * draws up to DARKSHOP_COUNT random goods with distinct items and returns new copies, so edits to
 * the result leave _DataList unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZExcelLoader_DarkShop : ZKCSVReader
{
	public const int DARKSHOP_COUNT = 5;	// 한 번에 진열되는 상품 수

	public List< KZSvDarkShopData > _DataList = new List< KZSvDarkShopData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			KZSvDarkShopData info = new KZSvDarkShopData();
			info.item			= Str(var, "Item");
			info.cnt			= Int(var, "Cnt");
			info.money_type		= Str(var, "Money_Type");
			info.total_value	= Int(var, "Price");

			if ( !string.IsNullOrEmpty(info.item) )
				_DataList.Add( info );
		}
	}

	// 상품 목록에서 아이템이 겹치지 않게 무작위로 새로 뽑는다.
	public KZSvDarkShopData[] GetData()
	{
		List< KZSvDarkShopData > pool = new List< KZSvDarkShopData >(_DataList);
		List< KZSvDarkShopData > list = new List< KZSvDarkShopData >();
		while ( pool.Count > 0 && list.Count < DARKSHOP_COUNT )
		{
			KZSvDarkShopData goods = pool[ Random.Range(0, pool.Count) ];
			// Every row with the drawn item's name leaves the pool, not just the drawn row, so two
			// rows for one item can never both be shown; fewer distinct items than five gives a
			// shorter list.
			pool.RemoveAll( x => x.item == goods.item );
			list.Add( new KZSvDarkShopData() { item = goods.item, cnt = goods.cnt, money_type = goods.money_type, total_value = goods.total_value } );
		}
		return list.ToArray();
	}
}
