// Stand-ins for the game's billing and statistics services, which are not rebuilt.
using System.Collections.Generic;
using UnityEngine;

public class BillingFacadeObject
{
	public enum Estado { IDLE, PROCESSANDO, SUCESSO, CANCELADO, FALHA }

	public static Estado status = Estado.IDLE;

	// The product ids that the store confirmed as paid.
	public static List<string> purchasedList = new List<string>();
}

// Takes each purchase request and answers it unpaid.
public class BillingFacade
{
	private static readonly BillingFacade instancia = new BillingFacade();

	public static BillingFacade getInstance()
	{
		return instancia;
	}

	public bool buy(string productId)
	{
		Debug.Log("Billing: " + productId + " not paid");
		BillingFacadeObject.status = BillingFacadeObject.Estado.CANCELADO;
		return true;
	}
}

public class SendStatistics
{
	public static void send(string eventName)
	{
		Debug.Log("Statistics: " + eventName);
	}
}
