public class PlayerHeadUsesPlayer : ISmartObject
{
    public override bool UseMe(Player thePlayer) {
        // Head-on collisions kill both players regardless of game type.
        thePlayer.PlayerDies();

        // Cambiamos el player thePlayer por player en el context. El objeto se traslada
        // al otro player que ha de morir
        Player context = gameObject.GetComponent<PlayerTile>().player;
        context.PlayerDies();

        // Cada player pierde puntos en el caso de cabezazo
        GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_LOST_HIT);
        GameManager.instance.AddPointsToPlayer(context.gameObject.tag, Constantes.Points.POINTS_LOST_HIT);

        return false;
    }
}
