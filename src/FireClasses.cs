/*
 * Three empty Fire subclasses that tell fire classes apart by component type.
 */
using UnityEngine;

public class FireA : Fire {
}

public class FireB : Fire {
}

public class FireC : Fire {
}
