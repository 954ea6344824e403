/*
 * Creates a bare Customer object as a child of this manager and adds it to GameManager's
 * waitEatCus list.
 */
using UnityEngine;

/// <summary>Creates customers, who then wait to eat.</summary>
public class CustomerManager : MonoSingleton<CustomerManager>
{
    public void CreateCustomer(CustomerType type)
    {
        GameObject go = new GameObject("Customer");
        go.transform.SetParent(transform);
        CSingleton<GameManager>.Instance.waitEatCus.Add(go.AddComponent<Customer>());
    }
}
