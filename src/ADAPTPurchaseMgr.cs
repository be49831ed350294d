/*
 * Declares delegate types for purchase results and product price lookups; success and restore
 * outcomes arrive as int values, not bool.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delpurchaseCallBack(string purchaseid, int ifpurchase_success, int isRestore);

public delegate void delgetProductPriceCallBack(string ret_purchaseid, string currencyshortname, string productprice, int ifgetproduct_success);
