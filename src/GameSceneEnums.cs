/// <summary>
/// What a mission step counts.
/// </summary>
public enum QuestType {
    Hit,
    Jump,
    ReachPlace,
    Destroy,
    Follow
}

public enum NPCType {
    Car,
    Human,
    Animal,
    GrandParent,
    DestroyObject
}

public enum NPCState {
    Move,
    Idle,
    Attack,
    Follow,
    LookAroundPoint
}

public enum NPCGender {
    Male,
    Female
}

/// <summary>
/// Kinds of city places in GameController.cityPlaces.
/// </summary>
public enum PlaceType {
    Ambulance,
    RoadCross
}
