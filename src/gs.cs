using UnityEngine;

public partial class GS {
}
