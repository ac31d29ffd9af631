/*
 * An empty panel type that takes all its show and hide behaviour from UIBasePanel.
 */
using RunForMoney;

public class AdPanel : UIBasePanel {

}
