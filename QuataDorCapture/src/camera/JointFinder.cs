using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using QuataDor;


namespace QuataDorCapture.camera
{
    /// <summary>
    /// Finds one moving marker per frame, ignoring markers that stayed at the same rounded position
    /// through a learning phase.
    /// </summary>
    class JointFinder : FrameRenderer
    {
        public PointF[] joints = null; //will store the marker points
        
        public bool calculateMarkers = true; //parameter that defines is markers should be found or not
        public int markerNumbers = 0; //how many markers should be displayed

        private int adaptiveFrames = 0;
        private Hashtable stablePointsInDetection  = new Hashtable();
        private Hashtable stablePoints = new Hashtable();
        /// <summary>
        /// Learning lasts 41 calls (counts 0 to 40); a point must then have been seen more than 38
        /// times to be ignored.
        /// </summary>
        private float stableFrames = 40; //number of frames needed to detect a point to be stable

        private static JointFinder jointFinder = null;
        private INPSmoothing smoothing;

        private JointFinder()
        {
            smoothing = new NPSmoothingClass();
            smoothing.Amount = 100;
        }

        /// <summary>
        /// The instance is shared, and every call resets the marker count; 0 turns marker finding
        /// off.
        /// </summary>
        public static JointFinder getJointFinder(int _markerNumbers)
        {
            if (jointFinder == null)
            {
                jointFinder = new JointFinder();
            }
            jointFinder.markerNumbers = _markerNumbers;
            jointFinder.calculateMarkers = _markerNumbers > 0;
             
            return jointFinder;
        }

        // This method extracts the points from the frame if enabled - calculateMarkers is true
        public PointF[] getJoints(NPCameraFrame frame) 
        {
            try
            {
                if (frame == null) return null;

                // With fewer markers than requested, the previous joints are returned unchanged.
                if (calculateMarkers && markerNumbers <= frame.Count)
                {
                    //counts how often each point appears to find the stable points
                    if (adaptiveFrames <= stableFrames)
                    {
                        for (int i = 0; i < frame.Count; i++)
                        {
                            // Coordinates are rounded to whole numbers so small jitter still
                            // matches the same key.
                            int x = (int)decimal.Round(decimal.Parse(((INPObject)frame.Item(i)).X.ToString()), 0);
                            int y = (int)decimal.Round(decimal.Parse(((INPObject)frame.Item(i)).Y.ToString()), 0);

                            PointF point = new PointF(x, y);
                            // Keys are PointF.ToString text, so the same rounded point always hits
                            // the same entry.
                            if (stablePointsInDetection.Contains(point.ToString()))
                            {
                                int counter = (int)stablePointsInDetection[point.ToString()];
                                stablePointsInDetection.Remove(point.ToString());
                                stablePointsInDetection.Add(point.ToString(), ++counter);
                            }
                            else
                            {
                                stablePointsInDetection.Add(point.ToString(), 1);
                            }
                        }

                        //if we detected all points for "stableFrames" then we scan them all to find the stable joints
                        if (adaptiveFrames == stableFrames)
                        {
                            foreach (String stablePoint in stablePointsInDetection.Keys)
                            {
                                int frequency = (int)stablePointsInDetection[stablePoint];
                                if (frequency > stableFrames * 0.95) //point needs to appear on 95% of frames to be stable
                                {
                                    stablePoints.Add(stablePoint, null); //filling the hashtable with the stable points
                                }
                            }

                        }

                        adaptiveFrames++;
                    }



                    //take the first point that is not stable
                    PointF[] newJoints = new PointF[1];
                    bool found = false;
                    
                    for (int i = 0; i < frame.Count; i++)
                    {
                        int x = (int)decimal.Round(decimal.Parse(((INPObject)frame.Item(i)).X.ToString()), 0);
                        int y = (int)decimal.Round(decimal.Parse(((INPObject)frame.Item(i)).Y.ToString()), 0);
                        
                        PointF point = new PointF(x, y);
                        //else insert it in the array
                        if (stablePoints.ContainsKey(point.ToString())) 
                            continue;
                        else
                        {
                            newJoints[0] = point;
                            found = true;
                            break;
                        }
                        
                    }

                    // A frame of stable points only has no moving marker: the previous joints stay.
                    if (!found)
                        return joints;

                    //We will divide x,y in n areas using the points
                    ArrayList[] area = new ArrayList[markerNumbers];
                    for (int i = 0; i < area.Length; i++)
                    {
                        area[i] = new ArrayList();
                    }

                    // First based on points
                    for (int i = 0; i < newJoints.Length; i++)
                    {
                        if (i < area.Length)
                            area[i].Add(newJoints[i]);
                        else
                        {
                            int index = 0;
                            float distance = Single.MaxValue;
                            //by min distance find a group
                            for (int j = 0; j < area.Length; j++)
                            {
                                float newDistance = getDistance(newJoints[i], (PointF)area[j][0]);
                                if (newDistance < distance)
                                {
                                    distance = newDistance;
                                    index = j;
                                }
                            }

                            area[index].Add(newJoints[i]);
                        }
                    }

                    //get the middle points
                    PointF[] middlePoints = new PointF[area.Length];

                    for (int i = 0; i < area.Length; i++)
                    {
                        middlePoints[i] = new PointF(0, 0);
                    }

                    //loop that keeps checking for changes in the areas
                    while (true)
                    {
                        bool changed = false;
                        
                        //calculate the middlepoints
                        for (int i = 0; i < area.Length; i++)
                        {
                            for (int j = 0; j < area[i].Count; j++)
                            {
                                // Sums add onto the previous pass's centre because middlePoints is
                                // never cleared between passes.
                                middlePoints[i].X += ((PointF)area[i][j]).X;
                                middlePoints[i].Y += ((PointF)area[i][j]).Y;
                            }
                            // An empty area divides 0 by 0 and gives NaN.
                            middlePoints[i].X = (middlePoints[i].X / area[i].Count);
                            middlePoints[i].Y = (middlePoints[i].Y / area[i].Count);
                        }

                        //re-evaluate area based on middle points
                        for (int i = 0; i < area.Length; i++)
                        {
                            for (int j = 0; j < area[i].Count; j++)
                            {
                                PointF point = (PointF)area[i][j];
                                int index = i;
                                float distance = getDistance(point, middlePoints[i]);

                                //check closest point
                                for (int x = 0; x < middlePoints.Length; x++)
                                {
                                    if (x == i) //we are using the original value
                                        continue;

                                    float newDistance = getDistance(point, middlePoints[x]);
                                    if (newDistance < distance) //we found a closer middle point
                                    {
                                        index = x;
                                        distance = newDistance;
                                        changed = true;

                                        // Update Areas
                                        area[x].Add(point);
                                        area[i].Remove(point);
                                    }
                                }
                            }
                        }

                        if (!changed)
                            break;
                    }

                    // Clone so callers keep their array while a later frame replaces joints.
                    joints = (PointF[])middlePoints.Clone(); //Update the markers
                }

                return joints;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (System.NullReferenceException)
            {
                
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e + " " + e.StackTrace + " " + e.Message);
            }
            return null;
        }
        //get distance between to points
        private static float getDistance(PointF p1, PointF p2)
        {
            return (float)Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
        }
    }
}
