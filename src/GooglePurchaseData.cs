using System.Text.Json;
using UnityEngine;

/// <summary>
/// A Google Play receipt as the store hands it over: the store's JSON, whose Payload holds the purchase
/// json. A product without a receipt (null or empty) leaves every field empty.
/// </summary>
public class GooglePurchaseData
{
    public GooglePurchaseJson json = new GooglePurchaseJson();

    public GooglePurchaseData(string receipt)
    {
        if (string.IsNullOrEmpty(receipt))
        {
            return;
        }
        try
        {
            using (var store = JsonDocument.Parse(receipt))
            {
                var payload = Text(store.RootElement, "Payload");
                if (payload == "")
                {
                    return;
                }
                string purchaseJson;
                using (var payloadDoc = JsonDocument.Parse(payload))
                {
                    purchaseJson = Text(payloadDoc.RootElement, "json");
                }
                if (purchaseJson == "")
                {
                    return;
                }
                using (var purchase = JsonDocument.Parse(purchaseJson))
                {
                    json.autoRenewing = Text(purchase.RootElement, "autoRenewing");
                }
            }
        }
        catch (JsonException e)
        {
            Debug.Log("GooglePurchaseData: unreadable receipt: " + e.Message);
        }
    }

    // A property as text: strings as they are, true/false and numbers as written; "" when missing.
    private static string Text(JsonElement element, string name)
    {
        JsonElement value;
        if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(name, out value))
        {
            return "";
        }
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
    }
}

public class GooglePurchaseJson
{
    public string autoRenewing = "";
}
