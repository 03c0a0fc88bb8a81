#!/usr/bin/env bash
# Builds the web site and serves it at http://127.0.0.1:$PORT/ (8080 unless PORT is set) with
# fastcgi-mono-server4 (on PORT+1) behind nginx. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
site=$PWD/src
run=$(mktemp -d)
dotnet build src/final_project.csproj -v q -nologo
mkdir -p "$site/App_Data" "$site/Files"
cat > "$run/nginx.conf" <<CONF
daemon off; master_process off; pid $run/nginx.pid; error_log $run/error.log;
events {}
http {
  access_log off; client_body_temp_path $run; fastcgi_temp_path $run; client_max_body_size 4m;
  server {
    listen 127.0.0.1:$PORT; root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((PORT + 1));
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -c "$run/nginx.conf" &
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
echo "The site: http://127.0.0.1:$PORT/"
wait
