public class PlayerBodyUsesPlayer : ISmartObject
{
    public override bool UseMe(Player thePlayer) {
        // A player running into its own body (same tag) only loses; otherwise the outcome depends
        // on the game type.
        if (thePlayer.gameObject.CompareTag(gameObject.tag)) {
            // Mismo Player - Pierde
            thePlayer.PlayerDies();
            GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_LOST_HIT);
        } else {
            // Cambiamos el player thePlayer por player en el context. Intercambiamos los roles
            Player context = gameObject.GetComponent<PlayerTile>().player;

            // In PILLA_PILLA the attacker's head wins; in any other mode, such as TRON, the body's
            // owner wins and the attacker dies.
            if (GameManager.instance.currentGameType == GameType.PILLA_PILLA) {
                // Gana el que le da con la cabeza
                context.PlayerDies();
                GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_WIN_HIT);
                GameManager.instance.AddPointsToPlayer(context.gameObject.tag, Constantes.Points.POINTS_LOST_HIT);
            } else {
                // Gana el que lo recibe por detrás
                thePlayer.PlayerDies();
                GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_LOST_HIT);
                GameManager.instance.AddPointsToPlayer(context.gameObject.tag, Constantes.Points.POINTS_WIN_HIT);
            }

            // The hit effect plays on the player that moved into the tile, whoever won.
            thePlayer.PerformHitEffect();
        }

        // Returns false in every branch.
        return false;
    }
}
