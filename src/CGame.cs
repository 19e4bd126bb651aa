public class CGame {
    public static CGameLogic gamelogic = new CGameLogic();
}

public class CGameLogic {
    public CBall ball = new CBall();
}

public class CBall {
    // The ball sprite's blink component, handed over by BallSpriteSpawner.
    public Pislogas anims;
}
