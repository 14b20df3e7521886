/*
 * Five Extinguisher subclasses whose StewFactor each returns the inspector factor unchanged, so
 * they differ only by class and their extinguishType setting.
 */
using UnityEngine;

public class EAir : Extinguisher {

    public override float StewFactor
    {
        get { return factor; }
    }
}

public class ECarbon : Extinguisher 
{

    public override float StewFactor
    {
        get { return factor; }
    }
}

public class EColdwater : Extinguisher {

    public override float StewFactor
    {
        get { return factor; }
    }
}

public class EPowder : Extinguisher {

    public override float StewFactor
    {
        get { return factor; }
    }

}

public class EWater : Extinguisher {

    public override float StewFactor
    {
        get { return factor; }
    }

}
