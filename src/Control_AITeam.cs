/*
 * Targets the nearest living sumo that is not on this AI's team. It uses the same search and 50000
 * squared-distance limit as the base, but skips any sumo whose TagTeam has the same Team as this
 * one.
 */
using UnityEngine;

public class Control_AITeam : Control_AI {
    public override Transform NearestSumo()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Sumo");
        Transform closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance && go != this.gameObject && go.GetComponent<SumoController>().IsAlive)
            {
                // Sumos without a TagTeam count as enemies; the check reads this object's own
                // TagTeam, so the AI needs one.
                if (go.GetComponent<TagTeam>() == null || go.GetComponent<TagTeam>().Team != this.GetComponent<TagTeam>().Team)
                {
                    distance = curDistance;
                    closest = go.transform;
                }
            }
        }

        if (distance > 50000)
        {
            return null;
        }

        return closest;
    }
}
