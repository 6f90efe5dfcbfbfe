namespace DralaDex.CDM
{
    /// <summary>
    /// The colour matrix of a scanned code: one colour index a cell, row by row.
    /// </summary>
    public class IntMatrix
    {
        private readonly int[][] matrix;

        public IntMatrix(int[][] matrix)
        {
            this.matrix = matrix;
        }

        public int[][] getMatrix()
        {
            return matrix;
        }
    }
}
