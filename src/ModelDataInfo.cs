/*
 * A list of models as one JSON object (MainController.ModelToJson).
 */
using System;

[Serializable]
public class ModelDataInfo
{
    public ModelProperty[] collections;
}
