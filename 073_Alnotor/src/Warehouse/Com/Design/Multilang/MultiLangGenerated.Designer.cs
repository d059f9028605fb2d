namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        public static string _BLIKXw_1137 {
            get {
                return ResourceManager.GetString("_BLIKXw-1137", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1138 {
            get {
                return ResourceManager.GetString("_BLIKXw-1138", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1139 {
            get {
                return ResourceManager.GetString("_BLIKXw-1139", resourceCulture);
            }
        }
        
        public static string _BLIKXw_114 {
            get {
                return ResourceManager.GetString("_BLIKXw-114", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1140 {
            get {
                return ResourceManager.GetString("_BLIKXw-1140", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1141 {
            get {
                return ResourceManager.GetString("_BLIKXw-1141", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1142 {
            get {
                return ResourceManager.GetString("_BLIKXw-1142", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1143 {
            get {
                return ResourceManager.GetString("_BLIKXw-1143", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1144 {
            get {
                return ResourceManager.GetString("_BLIKXw-1144", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1145 {
            get {
                return ResourceManager.GetString("_BLIKXw-1145", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1146 {
            get {
                return ResourceManager.GetString("_BLIKXw-1146", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1147 {
            get {
                return ResourceManager.GetString("_BLIKXw-1147", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1148 {
            get {
                return ResourceManager.GetString("_BLIKXw-1148", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1149 {
            get {
                return ResourceManager.GetString("_BLIKXw-1149", resourceCulture);
            }
        }
        
        public static string _BLIKXw_115 {
            get {
                return ResourceManager.GetString("_BLIKXw-115", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1150 {
            get {
                return ResourceManager.GetString("_BLIKXw-1150", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1151 {
            get {
                return ResourceManager.GetString("_BLIKXw-1151", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1152 {
            get {
                return ResourceManager.GetString("_BLIKXw-1152", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1153 {
            get {
                return ResourceManager.GetString("_BLIKXw-1153", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1154 {
            get {
                return ResourceManager.GetString("_BLIKXw-1154", resourceCulture);
            }
        }
        
        public static string _BLIKXw_1155 {
            get {
                return ResourceManager.GetString("_BLIKXw-1155", resourceCulture);
            }
        }
        
        public static string _BLIKXw_116 {
            get {
                return ResourceManager.GetString("_BLIKXw-116", resourceCulture);
            }
        }
        
        public static string _BLIKXw_117 {
            get {
                return ResourceManager.GetString("_BLIKXw-117", resourceCulture);
            }
        }
        
        public static string _BLIKXw_118 {
            get {
                return ResourceManager.GetString("_BLIKXw-118", resourceCulture);
            }
        }
        
        public static string _BLIKXw_119 {
            get {
                return ResourceManager.GetString("_BLIKXw-119", resourceCulture);
            }
        }
        
        public static string _BLIKXw_12 {
            get {
                return ResourceManager.GetString("_BLIKXw-12", resourceCulture);
            }
        }
        
        public static string _BLIKXw_120 {
            get {
                return ResourceManager.GetString("_BLIKXw-120", resourceCulture);
            }
        }
        
        public static string _BLIKXw_121 {
            get {
                return ResourceManager.GetString("_BLIKXw-121", resourceCulture);
            }
        }
        
        public static string _BLIKXw_122 {
            get {
                return ResourceManager.GetString("_BLIKXw-122", resourceCulture);
            }
        }
        
        public static string _BLIKXw_123 {
            get {
                return ResourceManager.GetString("_BLIKXw-123", resourceCulture);
            }
        }
        
        public static string _BLIKXw_124 {
            get {
                return ResourceManager.GetString("_BLIKXw-124", resourceCulture);
            }
        }
        
        public static string _BLIKXw_125 {
            get {
                return ResourceManager.GetString("_BLIKXw-125", resourceCulture);
            }
        }
        
        public static string _BLIKXw_126 {
            get {
                return ResourceManager.GetString("_BLIKXw-126", resourceCulture);
            }
        }
        
        public static string _BLIKXw_127 {
            get {
                return ResourceManager.GetString("_BLIKXw-127", resourceCulture);
            }
        }
        
        public static string _BLIKXw_128 {
            get {
                return ResourceManager.GetString("_BLIKXw-128", resourceCulture);
            }
        }
        
        public static string _BLIKXw_129 {
            get {
                return ResourceManager.GetString("_BLIKXw-129", resourceCulture);
            }
        }
        
        public static string _BLIKXw_13 {
            get {
                return ResourceManager.GetString("_BLIKXw-13", resourceCulture);
            }
        }
        
        public static string _BLIKXw_130 {
            get {
                return ResourceManager.GetString("_BLIKXw-130", resourceCulture);
            }
        }
        
        public static string _BLIKXw_131 {
            get {
                return ResourceManager.GetString("_BLIKXw-131", resourceCulture);
            }
        }
        
        public static string _BLIKXw_132 {
            get {
                return ResourceManager.GetString("_BLIKXw-132", resourceCulture);
            }
        }
        
        public static string _BLIKXw_133 {
            get {
                return ResourceManager.GetString("_BLIKXw-133", resourceCulture);
            }
        }
        
        public static string _BLIKXw_134 {
            get {
                return ResourceManager.GetString("_BLIKXw-134", resourceCulture);
            }
        }
        
        public static string _BLIKXw_135 {
            get {
                return ResourceManager.GetString("_BLIKXw-135", resourceCulture);
            }
        }
        
        public static string _BLIKXw_136 {
            get {
                return ResourceManager.GetString("_BLIKXw-136", resourceCulture);
            }
        }
        
        public static string _BLIKXw_137 {
            get {
                return ResourceManager.GetString("_BLIKXw-137", resourceCulture);
            }
        }
        
        public static string _BLIKXw_138 {
            get {
                return ResourceManager.GetString("_BLIKXw-138", resourceCulture);
            }
        }
        
        public static string _BLIKXw_139 {
            get {
                return ResourceManager.GetString("_BLIKXw-139", resourceCulture);
            }
        }
        
        public static string _BLIKXw_14 {
            get {
                return ResourceManager.GetString("_BLIKXw-14", resourceCulture);
            }
        }
        
        public static string _BLIKXw_140 {
            get {
                return ResourceManager.GetString("_BLIKXw-140", resourceCulture);
            }
        }
        
        public static string _BLIKXw_141 {
            get {
                return ResourceManager.GetString("_BLIKXw-141", resourceCulture);
            }
        }
        
        public static string _BLIKXw_142 {
            get {
                return ResourceManager.GetString("_BLIKXw-142", resourceCulture);
            }
        }
        
        public static string _BLIKXw_143 {
            get {
                return ResourceManager.GetString("_BLIKXw-143", resourceCulture);
            }
        }
        
        public static string _BLIKXw_144 {
            get {
                return ResourceManager.GetString("_BLIKXw-144", resourceCulture);
            }
        }
        
        public static string _BLIKXw_145 {
            get {
                return ResourceManager.GetString("_BLIKXw-145", resourceCulture);
            }
        }
        
        public static string _BLIKXw_146 {
            get {
                return ResourceManager.GetString("_BLIKXw-146", resourceCulture);
            }
        }
        
        public static string _BLIKXw_147 {
            get {
                return ResourceManager.GetString("_BLIKXw-147", resourceCulture);
            }
        }
        
        public static string _BLIKXw_148 {
            get {
                return ResourceManager.GetString("_BLIKXw-148", resourceCulture);
            }
        }
        
        public static string _BLIKXw_149 {
            get {
                return ResourceManager.GetString("_BLIKXw-149", resourceCulture);
            }
        }
        
        public static string _BLIKXw_15 {
            get {
                return ResourceManager.GetString("_BLIKXw-15", resourceCulture);
            }
        }
        
        public static string _BLIKXw_150 {
            get {
                return ResourceManager.GetString("_BLIKXw-150", resourceCulture);
            }
        }
        
        public static string _BLIKXw_151 {
            get {
                return ResourceManager.GetString("_BLIKXw-151", resourceCulture);
            }
        }
        
        public static string _BLIKXw_152 {
            get {
                return ResourceManager.GetString("_BLIKXw-152", resourceCulture);
            }
        }
        
        public static string _BLIKXw_153 {
            get {
                return ResourceManager.GetString("_BLIKXw-153", resourceCulture);
            }
        }
        
        public static string _BLIKXw_154 {
            get {
                return ResourceManager.GetString("_BLIKXw-154", resourceCulture);
            }
        }
        
        public static string _BLIKXw_155 {
            get {
                return ResourceManager.GetString("_BLIKXw-155", resourceCulture);
            }
        }
        
        public static string _BLIKXw_156 {
            get {
                return ResourceManager.GetString("_BLIKXw-156", resourceCulture);
            }
        }
        
        public static string _BLIKXw_157 {
            get {
                return ResourceManager.GetString("_BLIKXw-157", resourceCulture);
            }
        }
        
        public static string _BLIKXw_158 {
            get {
                return ResourceManager.GetString("_BLIKXw-158", resourceCulture);
            }
        }
        
        public static string _BLIKXw_159 {
            get {
                return ResourceManager.GetString("_BLIKXw-159", resourceCulture);
            }
        }
        
        public static string _BLIKXw_16 {
            get {
                return ResourceManager.GetString("_BLIKXw-16", resourceCulture);
            }
        }
        
        public static string _BLIKXw_160 {
            get {
                return ResourceManager.GetString("_BLIKXw-160", resourceCulture);
            }
        }
        
        public static string _BLIKXw_161 {
            get {
                return ResourceManager.GetString("_BLIKXw-161", resourceCulture);
            }
        }
        
        public static string _BLIKXw_162 {
            get {
                return ResourceManager.GetString("_BLIKXw-162", resourceCulture);
            }
        }
        
        public static string _BLIKXw_163 {
            get {
                return ResourceManager.GetString("_BLIKXw-163", resourceCulture);
            }
        }
        
        public static string _BLIKXw_164 {
            get {
                return ResourceManager.GetString("_BLIKXw-164", resourceCulture);
            }
        }
        
        public static string _BLIKXw_165 {
            get {
                return ResourceManager.GetString("_BLIKXw-165", resourceCulture);
            }
        }
        
        public static string _BLIKXw_166 {
            get {
                return ResourceManager.GetString("_BLIKXw-166", resourceCulture);
            }
        }
        
        public static string _BLIKXw_167 {
            get {
                return ResourceManager.GetString("_BLIKXw-167", resourceCulture);
            }
        }
        
        public static string _BLIKXw_168 {
            get {
                return ResourceManager.GetString("_BLIKXw-168", resourceCulture);
            }
        }
        
        public static string _BLIKXw_169 {
            get {
                return ResourceManager.GetString("_BLIKXw-169", resourceCulture);
            }
        }
        
        public static string _BLIKXw_17 {
            get {
                return ResourceManager.GetString("_BLIKXw-17", resourceCulture);
            }
        }
        
        public static string _BLIKXw_170 {
            get {
                return ResourceManager.GetString("_BLIKXw-170", resourceCulture);
            }
        }
        
        public static string _BLIKXw_171 {
            get {
                return ResourceManager.GetString("_BLIKXw-171", resourceCulture);
            }
        }
        
        public static string _BLIKXw_172 {
            get {
                return ResourceManager.GetString("_BLIKXw-172", resourceCulture);
            }
        }
        
        public static string _BLIKXw_173 {
            get {
                return ResourceManager.GetString("_BLIKXw-173", resourceCulture);
            }
        }
        
        public static string _BLIKXw_174 {
            get {
                return ResourceManager.GetString("_BLIKXw-174", resourceCulture);
            }
        }
        
        public static string _BLIKXw_175 {
            get {
                return ResourceManager.GetString("_BLIKXw-175", resourceCulture);
            }
        }
        
        public static string _BLIKXw_176 {
            get {
                return ResourceManager.GetString("_BLIKXw-176", resourceCulture);
            }
        }
        
        public static string _BLIKXw_177 {
            get {
                return ResourceManager.GetString("_BLIKXw-177", resourceCulture);
            }
        }
        
        public static string _BLIKXw_178 {
            get {
                return ResourceManager.GetString("_BLIKXw-178", resourceCulture);
            }
        }
        
        public static string _BLIKXw_179 {
            get {
                return ResourceManager.GetString("_BLIKXw-179", resourceCulture);
            }
        }
        
        public static string _BLIKXw_18 {
            get {
                return ResourceManager.GetString("_BLIKXw-18", resourceCulture);
            }
        }
        
        public static string _BLIKXw_180 {
            get {
                return ResourceManager.GetString("_BLIKXw-180", resourceCulture);
            }
        }
        
        public static string _BLIKXw_181 {
            get {
                return ResourceManager.GetString("_BLIKXw-181", resourceCulture);
            }
        }
        
        public static string _BLIKXw_182 {
            get {
                return ResourceManager.GetString("_BLIKXw-182", resourceCulture);
            }
        }
        
        public static string _BLIKXw_183 {
            get {
                return ResourceManager.GetString("_BLIKXw-183", resourceCulture);
            }
        }
        
        public static string _BLIKXw_184 {
            get {
                return ResourceManager.GetString("_BLIKXw-184", resourceCulture);
            }
        }
        
        public static string _BLIKXw_185 {
            get {
                return ResourceManager.GetString("_BLIKXw-185", resourceCulture);
            }
        }
        
        public static string _BLIKXw_186 {
            get {
                return ResourceManager.GetString("_BLIKXw-186", resourceCulture);
            }
        }
        
        public static string _BLIKXw_187 {
            get {
                return ResourceManager.GetString("_BLIKXw-187", resourceCulture);
            }
        }
        
        public static string _BLIKXw_188 {
            get {
                return ResourceManager.GetString("_BLIKXw-188", resourceCulture);
            }
        }
        
        public static string _BLIKXw_189 {
            get {
                return ResourceManager.GetString("_BLIKXw-189", resourceCulture);
            }
        }
        
        public static string _BLIKXw_19 {
            get {
                return ResourceManager.GetString("_BLIKXw-19", resourceCulture);
            }
        }
        
        public static string _BLIKXw_190 {
            get {
                return ResourceManager.GetString("_BLIKXw-190", resourceCulture);
            }
        }
        
        public static string _BLIKXw_191 {
            get {
                return ResourceManager.GetString("_BLIKXw-191", resourceCulture);
            }
        }
        
        public static string _BLIKXw_192 {
            get {
                return ResourceManager.GetString("_BLIKXw-192", resourceCulture);
            }
        }
        
        public static string _BLIKXw_193 {
            get {
                return ResourceManager.GetString("_BLIKXw-193", resourceCulture);
            }
        }
        
        public static string _BLIKXw_194 {
            get {
                return ResourceManager.GetString("_BLIKXw-194", resourceCulture);
            }
        }
        
        public static string _BLIKXw_195 {
            get {
                return ResourceManager.GetString("_BLIKXw-195", resourceCulture);
            }
        }
        
        public static string _BLIKXw_196 {
            get {
                return ResourceManager.GetString("_BLIKXw-196", resourceCulture);
            }
        }
        
        public static string _BLIKXw_197 {
            get {
                return ResourceManager.GetString("_BLIKXw-197", resourceCulture);
            }
        }
        
        public static string _BLIKXw_198 {
            get {
                return ResourceManager.GetString("_BLIKXw-198", resourceCulture);
            }
        }
        
        public static string _BLIKXw_199 {
            get {
                return ResourceManager.GetString("_BLIKXw-199", resourceCulture);
            }
        }
        
        public static string _BLIKXw_2 {
            get {
                return ResourceManager.GetString("_BLIKXw-2", resourceCulture);
            }
        }
        
        public static string _BLIKXw_20 {
            get {
                return ResourceManager.GetString("_BLIKXw-20", resourceCulture);
            }
        }
        
        public static string _BLIKXw_200 {
            get {
                return ResourceManager.GetString("_BLIKXw-200", resourceCulture);
            }
        }
        
        public static string _BLIKXw_201 {
            get {
                return ResourceManager.GetString("_BLIKXw-201", resourceCulture);
            }
        }
        
        public static string _BLIKXw_202 {
            get {
                return ResourceManager.GetString("_BLIKXw-202", resourceCulture);
            }
        }
        
        public static string _BLIKXw_203 {
            get {
                return ResourceManager.GetString("_BLIKXw-203", resourceCulture);
            }
        }
        
        public static string _BLIKXw_204 {
            get {
                return ResourceManager.GetString("_BLIKXw-204", resourceCulture);
            }
        }
        
        public static string _BLIKXw_205 {
            get {
                return ResourceManager.GetString("_BLIKXw-205", resourceCulture);
            }
        }
        
        public static string _BLIKXw_206 {
            get {
                return ResourceManager.GetString("_BLIKXw-206", resourceCulture);
            }
        }
        
        public static string _BLIKXw_207 {
            get {
                return ResourceManager.GetString("_BLIKXw-207", resourceCulture);
            }
        }
        
        public static string _BLIKXw_208 {
            get {
                return ResourceManager.GetString("_BLIKXw-208", resourceCulture);
            }
        }
        
        public static string _BLIKXw_209 {
            get {
                return ResourceManager.GetString("_BLIKXw-209", resourceCulture);
            }
        }
        
        public static string _BLIKXw_21 {
            get {
                return ResourceManager.GetString("_BLIKXw-21", resourceCulture);
            }
        }
        
        public static string _BLIKXw_210 {
            get {
                return ResourceManager.GetString("_BLIKXw-210", resourceCulture);
            }
        }
        
        public static string _BLIKXw_211 {
            get {
                return ResourceManager.GetString("_BLIKXw-211", resourceCulture);
            }
        }
        
        public static string _BLIKXw_212 {
            get {
                return ResourceManager.GetString("_BLIKXw-212", resourceCulture);
            }
        }
        
        public static string _BLIKXw_213 {
            get {
                return ResourceManager.GetString("_BLIKXw-213", resourceCulture);
            }
        }
        
        public static string _BLIKXw_214 {
            get {
                return ResourceManager.GetString("_BLIKXw-214", resourceCulture);
            }
        }
        
        public static string _BLIKXw_215 {
            get {
                return ResourceManager.GetString("_BLIKXw-215", resourceCulture);
            }
        }
        
        public static string _BLIKXw_216 {
            get {
                return ResourceManager.GetString("_BLIKXw-216", resourceCulture);
            }
        }
        
        public static string _BLIKXw_217 {
            get {
                return ResourceManager.GetString("_BLIKXw-217", resourceCulture);
            }
        }
        
        public static string _BLIKXw_218 {
            get {
                return ResourceManager.GetString("_BLIKXw-218", resourceCulture);
            }
        }
        
        public static string _BLIKXw_219 {
            get {
                return ResourceManager.GetString("_BLIKXw-219", resourceCulture);
            }
        }
        
        public static string _BLIKXw_22 {
            get {
                return ResourceManager.GetString("_BLIKXw-22", resourceCulture);
            }
        }
        
        public static string _BLIKXw_220 {
            get {
                return ResourceManager.GetString("_BLIKXw-220", resourceCulture);
            }
        }
        
        public static string _BLIKXw_221 {
            get {
                return ResourceManager.GetString("_BLIKXw-221", resourceCulture);
            }
        }
        
        public static string _BLIKXw_222 {
            get {
                return ResourceManager.GetString("_BLIKXw-222", resourceCulture);
            }
        }
        
        public static string _BLIKXw_223 {
            get {
                return ResourceManager.GetString("_BLIKXw-223", resourceCulture);
            }
        }
        
        public static string _BLIKXw_224 {
            get {
                return ResourceManager.GetString("_BLIKXw-224", resourceCulture);
            }
        }
        
        public static string _BLIKXw_225 {
            get {
                return ResourceManager.GetString("_BLIKXw-225", resourceCulture);
            }
        }
        
        public static string _BLIKXw_226 {
            get {
                return ResourceManager.GetString("_BLIKXw-226", resourceCulture);
            }
        }
        
        public static string _BLIKXw_227 {
            get {
                return ResourceManager.GetString("_BLIKXw-227", resourceCulture);
            }
        }
        
        public static string _BLIKXw_228 {
            get {
                return ResourceManager.GetString("_BLIKXw-228", resourceCulture);
            }
        }
        
        public static string _BLIKXw_229 {
            get {
                return ResourceManager.GetString("_BLIKXw-229", resourceCulture);
            }
        }
        
        public static string _BLIKXw_23 {
            get {
                return ResourceManager.GetString("_BLIKXw-23", resourceCulture);
            }
        }
        
        public static string _BLIKXw_230 {
            get {
                return ResourceManager.GetString("_BLIKXw-230", resourceCulture);
            }
        }
        
        public static string _BLIKXw_231 {
            get {
                return ResourceManager.GetString("_BLIKXw-231", resourceCulture);
            }
        }
        
        public static string _BLIKXw_232 {
            get {
                return ResourceManager.GetString("_BLIKXw-232", resourceCulture);
            }
        }
        
        public static string _BLIKXw_233 {
            get {
                return ResourceManager.GetString("_BLIKXw-233", resourceCulture);
            }
        }
        
        public static string _BLIKXw_234 {
            get {
                return ResourceManager.GetString("_BLIKXw-234", resourceCulture);
            }
        }
        
        public static string _BLIKXw_235 {
            get {
                return ResourceManager.GetString("_BLIKXw-235", resourceCulture);
            }
        }
        
        public static string _BLIKXw_236 {
            get {
                return ResourceManager.GetString("_BLIKXw-236", resourceCulture);
            }
        }
        
        public static string _BLIKXw_237 {
            get {
                return ResourceManager.GetString("_BLIKXw-237", resourceCulture);
            }
        }
        
        public static string _BLIKXw_238 {
            get {
                return ResourceManager.GetString("_BLIKXw-238", resourceCulture);
            }
        }
        
        public static string _BLIKXw_239 {
            get {
                return ResourceManager.GetString("_BLIKXw-239", resourceCulture);
            }
        }
        
        public static string _BLIKXw_24 {
            get {
                return ResourceManager.GetString("_BLIKXw-24", resourceCulture);
            }
        }
        
        public static string _BLIKXw_240 {
            get {
                return ResourceManager.GetString("_BLIKXw-240", resourceCulture);
            }
        }
        
        public static string _BLIKXw_241 {
            get {
                return ResourceManager.GetString("_BLIKXw-241", resourceCulture);
            }
        }
        
        public static string _BLIKXw_242 {
            get {
                return ResourceManager.GetString("_BLIKXw-242", resourceCulture);
            }
        }
        
        public static string _BLIKXw_243 {
            get {
                return ResourceManager.GetString("_BLIKXw-243", resourceCulture);
            }
        }
        
        public static string _BLIKXw_244 {
            get {
                return ResourceManager.GetString("_BLIKXw-244", resourceCulture);
            }
        }
        
        public static string _BLIKXw_245 {
            get {
                return ResourceManager.GetString("_BLIKXw-245", resourceCulture);
            }
        }
        
        public static string _BLIKXw_246 {
            get {
                return ResourceManager.GetString("_BLIKXw-246", resourceCulture);
            }
        }
        
        public static string _BLIKXw_247 {
            get {
                return ResourceManager.GetString("_BLIKXw-247", resourceCulture);
            }
        }
        
        public static string _BLIKXw_248 {
            get {
                return ResourceManager.GetString("_BLIKXw-248", resourceCulture);
            }
        }
        
        public static string _BLIKXw_249 {
            get {
                return ResourceManager.GetString("_BLIKXw-249", resourceCulture);
            }
        }
        
        public static string _BLIKXw_25 {
            get {
                return ResourceManager.GetString("_BLIKXw-25", resourceCulture);
            }
        }
        
        public static string _BLIKXw_250 {
            get {
                return ResourceManager.GetString("_BLIKXw-250", resourceCulture);
            }
        }
        
        public static string _BLIKXw_251 {
            get {
                return ResourceManager.GetString("_BLIKXw-251", resourceCulture);
            }
        }
        
        public static string _BLIKXw_252 {
            get {
                return ResourceManager.GetString("_BLIKXw-252", resourceCulture);
            }
        }
        
        public static string _BLIKXw_253 {
            get {
                return ResourceManager.GetString("_BLIKXw-253", resourceCulture);
            }
        }
        
        public static string _BLIKXw_254 {
            get {
                return ResourceManager.GetString("_BLIKXw-254", resourceCulture);
            }
        }
        
        public static string _BLIKXw_255 {
            get {
                return ResourceManager.GetString("_BLIKXw-255", resourceCulture);
            }
        }
        
        public static string _BLIKXw_256 {
            get {
                return ResourceManager.GetString("_BLIKXw-256", resourceCulture);
            }
        }
        
        public static string _BLIKXw_257 {
            get {
                return ResourceManager.GetString("_BLIKXw-257", resourceCulture);
            }
        }
        
        public static string _BLIKXw_258 {
            get {
                return ResourceManager.GetString("_BLIKXw-258", resourceCulture);
            }
        }
        
        public static string _BLIKXw_259 {
            get {
                return ResourceManager.GetString("_BLIKXw-259", resourceCulture);
            }
        }
        
        public static string _BLIKXw_26 {
            get {
                return ResourceManager.GetString("_BLIKXw-26", resourceCulture);
            }
        }
        
        public static string _BLIKXw_260 {
            get {
                return ResourceManager.GetString("_BLIKXw-260", resourceCulture);
            }
        }
        
        public static string _BLIKXw_261 {
            get {
                return ResourceManager.GetString("_BLIKXw-261", resourceCulture);
            }
        }
        
        public static string _BLIKXw_262 {
            get {
                return ResourceManager.GetString("_BLIKXw-262", resourceCulture);
            }
        }
        
        public static string _BLIKXw_263 {
            get {
                return ResourceManager.GetString("_BLIKXw-263", resourceCulture);
            }
        }
        
        public static string _BLIKXw_264 {
            get {
                return ResourceManager.GetString("_BLIKXw-264", resourceCulture);
            }
        }
        
        public static string _BLIKXw_265 {
            get {
                return ResourceManager.GetString("_BLIKXw-265", resourceCulture);
            }
        }
        
        public static string _BLIKXw_266 {
            get {
                return ResourceManager.GetString("_BLIKXw-266", resourceCulture);
            }
        }
        
        public static string _BLIKXw_267 {
            get {
                return ResourceManager.GetString("_BLIKXw-267", resourceCulture);
            }
        }
        
        public static string _BLIKXw_268 {
            get {
                return ResourceManager.GetString("_BLIKXw-268", resourceCulture);
            }
        }
        
        public static string _BLIKXw_269 {
            get {
                return ResourceManager.GetString("_BLIKXw-269", resourceCulture);
            }
        }
        
        public static string _BLIKXw_27 {
            get {
                return ResourceManager.GetString("_BLIKXw-27", resourceCulture);
            }
        }
        
        public static string _BLIKXw_270 {
            get {
                return ResourceManager.GetString("_BLIKXw-270", resourceCulture);
            }
        }
        
        public static string _BLIKXw_271 {
            get {
                return ResourceManager.GetString("_BLIKXw-271", resourceCulture);
            }
        }
        
        public static string _BLIKXw_272 {
            get {
                return ResourceManager.GetString("_BLIKXw-272", resourceCulture);
            }
        }
        
        public static string _BLIKXw_273 {
            get {
                return ResourceManager.GetString("_BLIKXw-273", resourceCulture);
            }
        }
        
        public static string _BLIKXw_274 {
            get {
                return ResourceManager.GetString("_BLIKXw-274", resourceCulture);
            }
        }
        
        public static string _BLIKXw_275 {
            get {
                return ResourceManager.GetString("_BLIKXw-275", resourceCulture);
            }
        }
        
        public static string _BLIKXw_276 {
            get {
                return ResourceManager.GetString("_BLIKXw-276", resourceCulture);
            }
        }
        
        public static string _BLIKXw_277 {
            get {
                return ResourceManager.GetString("_BLIKXw-277", resourceCulture);
            }
        }
        
        public static string _BLIKXw_278 {
            get {
                return ResourceManager.GetString("_BLIKXw-278", resourceCulture);
            }
        }
        
        public static string _BLIKXw_279 {
            get {
                return ResourceManager.GetString("_BLIKXw-279", resourceCulture);
            }
        }
        
        public static string _BLIKXw_28 {
            get {
                return ResourceManager.GetString("_BLIKXw-28", resourceCulture);
            }
        }
        
        public static string _BLIKXw_280 {
            get {
                return ResourceManager.GetString("_BLIKXw-280", resourceCulture);
            }
        }
        
        public static string _BLIKXw_281 {
            get {
                return ResourceManager.GetString("_BLIKXw-281", resourceCulture);
            }
        }
        
        public static string _BLIKXw_282 {
            get {
                return ResourceManager.GetString("_BLIKXw-282", resourceCulture);
            }
        }
        
        public static string _BLIKXw_283 {
            get {
                return ResourceManager.GetString("_BLIKXw-283", resourceCulture);
            }
        }
        
        public static string _BLIKXw_284 {
            get {
                return ResourceManager.GetString("_BLIKXw-284", resourceCulture);
            }
        }
        
        public static string _BLIKXw_285 {
            get {
                return ResourceManager.GetString("_BLIKXw-285", resourceCulture);
            }
        }
        
        public static string _BLIKXw_286 {
            get {
                return ResourceManager.GetString("_BLIKXw-286", resourceCulture);
            }
        }
        
        public static string _BLIKXw_287 {
            get {
                return ResourceManager.GetString("_BLIKXw-287", resourceCulture);
            }
        }
        
        public static string _BLIKXw_288 {
            get {
                return ResourceManager.GetString("_BLIKXw-288", resourceCulture);
            }
        }
        
        public static string _BLIKXw_289 {
            get {
                return ResourceManager.GetString("_BLIKXw-289", resourceCulture);
            }
        }
        
        public static string _BLIKXw_29 {
            get {
                return ResourceManager.GetString("_BLIKXw-29", resourceCulture);
            }
        }
        
        public static string _BLIKXw_290 {
            get {
                return ResourceManager.GetString("_BLIKXw-290", resourceCulture);
            }
        }
        
        public static string _BLIKXw_291 {
            get {
                return ResourceManager.GetString("_BLIKXw-291", resourceCulture);
            }
        }
        
        public static string _BLIKXw_292 {
            get {
                return ResourceManager.GetString("_BLIKXw-292", resourceCulture);
            }
        }
        
        public static string _BLIKXw_293 {
            get {
                return ResourceManager.GetString("_BLIKXw-293", resourceCulture);
            }
        }
        
        public static string _BLIKXw_294 {
            get {
                return ResourceManager.GetString("_BLIKXw-294", resourceCulture);
            }
        }
        
        public static string _BLIKXw_295 {
            get {
                return ResourceManager.GetString("_BLIKXw-295", resourceCulture);
            }
        }
        
        public static string _BLIKXw_296 {
            get {
                return ResourceManager.GetString("_BLIKXw-296", resourceCulture);
            }
        }
        
        public static string _BLIKXw_297 {
            get {
                return ResourceManager.GetString("_BLIKXw-297", resourceCulture);
            }
        }
        
        public static string _BLIKXw_298 {
            get {
                return ResourceManager.GetString("_BLIKXw-298", resourceCulture);
            }
        }
        
        public static string _BLIKXw_299 {
            get {
                return ResourceManager.GetString("_BLIKXw-299", resourceCulture);
            }
        }
        
        public static string _BLIKXw_3 {
            get {
                return ResourceManager.GetString("_BLIKXw-3", resourceCulture);
            }
        }
        
        public static string _BLIKXw_30 {
            get {
                return ResourceManager.GetString("_BLIKXw-30", resourceCulture);
            }
        }
        
        public static string _BLIKXw_300 {
            get {
                return ResourceManager.GetString("_BLIKXw-300", resourceCulture);
            }
        }
        
        public static string _BLIKXw_301 {
            get {
                return ResourceManager.GetString("_BLIKXw-301", resourceCulture);
            }
        }
        
        public static string _BLIKXw_302 {
            get {
                return ResourceManager.GetString("_BLIKXw-302", resourceCulture);
            }
        }
        
        public static string _BLIKXw_303 {
            get {
                return ResourceManager.GetString("_BLIKXw-303", resourceCulture);
            }
        }
    }
}
