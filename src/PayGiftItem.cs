/// <summary>
/// Paid gift record; adds nothing to the free gift's three fields.
/// </summary>
public class PayGiftItem : FreeGiftItem {
    public PayGiftItem(){

    }
}
